/// <summary>
/// Item codes of the REWARD table, saved as int.
/// </summary>
public enum EITEM_TYPE
{
    UNDO = 0,
    UPGRADE = 1,
    CLEAN = 2,

    Undo = UNDO,
    RESTORE = UNDO,
    Upgrade = UPGRADE,
    MagicClick = UPGRADE,
    MAGIC_WEEK = UPGRADE,
    CHANGE = CLEAN,
    Clean = CLEAN,
}
