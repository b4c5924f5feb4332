/// <summary>
/// Three camera orbit run kinds, numbered 0 to 2 in order.
/// </summary>
public enum ECAMERA_ORBIT_RUN_TYPE
{
    DEF_Editor,
    MMORPG_WOW,
    RotateInfinityZoom,
}
