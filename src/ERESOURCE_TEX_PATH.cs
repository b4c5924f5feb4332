/// <summary>
/// ATLAS_LIST Type codes.
/// </summary>
public enum ERESOURCE_TEX_PATH
{
    NONE = 0,
    UI_ATLAS = 1,
    SPRITE = 2,
}
