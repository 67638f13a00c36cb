/// <summary>
/// Build target (Config.Target): App Store, plain web login, and two store/SDK channels.
/// </summary>
public enum PlatformTarget
{
    Web = 0,
    AppStore = 1,
    Tencent = 2,
    LordenixGoogle = 3
}
