/// <summary>
/// The settings picked on the Home scene, kept for the whole app.
/// </summary>
public static class ResonanceConfiguration
{
    public static bool isOffline = false;
    public static bool randomComments = false;
}
