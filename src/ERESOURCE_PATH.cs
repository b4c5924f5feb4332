/// <summary>
/// NONE to EFFECT_PROJECTILE are FILE_LIST PathType codes; the rest are folder kinds of ResMgr.
/// </summary>
public enum ERESOURCE_PATH
{
    NONE = 0,
    PROC = 1,
    PROC_EFFECT = 2,
    UI_EFFECT_PROJECTILE = 3,
    EFFECT_PROJECTILE = 4,
    UI_TEXTURE,
    DATA_IN_ASSET,
    DATA_IN_COMMON_ASSET,
    DATA,
    PREFAB_WINDOW_COMMON,
}
