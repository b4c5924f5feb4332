/// <summary>
/// ToString() is the scene name.
/// </summary>
public enum EMAP
{
    NONE = 0,
    STARTING,
    PLAY_BATTLE,
}
