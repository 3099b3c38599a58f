using UnityEngine;

/// <summary>
/// Keeps the object's size on screen while the camera zooms.
/// </summary>
public class AutoScaleScript : MonoBehaviour
{
    Vector2 startScale;
    float startSize;

    void Start()
    {
        startScale = transform.localScale;
        startSize = Camera.main.orthographicSize;
    }

    void Update()
    {
        transform.localScale = GetPreferedScale();
    }

    /// <summary>
    /// The scale at Start times the camera's size over its size at Start.
    /// </summary>
    public Vector2 GetPreferedScale()
    {
        return startScale * (Camera.main.orthographicSize / startSize);
    }
}
