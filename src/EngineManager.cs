/// <summary>
/// Build settings.
/// </summary>
public class EngineManager
{
    /// <summary>
    /// The store channel this build is for.
    /// </summary>
    public const string Channel = "Official";
}
