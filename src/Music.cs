/// <summary>
/// A song of the list; path names its audio clip under Resources.
/// </summary>
public class Music
{
    public int id;
    public string title;
    public string artist;
    public string path;
}
