/// <summary>
/// ATLAS_LIST ids; NONE means no sprite.
/// </summary>
public enum EICON_SPRITE_ID
{
    NONE = 0,
    Reforge,
    Check,
    Select,
}
