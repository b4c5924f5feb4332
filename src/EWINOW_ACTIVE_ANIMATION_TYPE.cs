/// <summary>
/// Window show animations, NONE being 0, with nine values in all.
/// </summary>
public enum EWINOW_ACTIVE_ANIMATION_TYPE
{
    NONE = 0,
    SCALE_CENTER,
    SCALE_X,
    SCALE_Y,
    ALPHA_IN,
    ALPHA_OUT,
    MIX_CENTER,
    MIX_X,
    MIX_Y,
}
