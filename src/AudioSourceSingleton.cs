using UnityEngine;

/// <summary>
/// Keeps the current song and its AudioSource playing across scenes.
/// </summary>
public class AudioSourceSingleton : MonoBehaviour
{
    private static AudioSourceSingleton instance;

    private Music currentMusic;

    public static AudioSourceSingleton GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        if (instance != null)
        {
            // A later copy destroys itself so the first one keeps playing.
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public Music GetCurrentMusic()
    {
        return currentMusic;
    }

    public void SetCurrentMusic(Music music)
    {
        currentMusic = music;
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = Resources.Load<AudioClip>(music.path);
        audioSource.Play();
    }
}
