/// <summary>
/// ToString() is the asset name; the binary tables are 0-3.
/// </summary>
public enum EDATA_IN_ASSET_NAME
{
    THEMA_PAN_OBJECT,
    THEMA_OBJECT,
    THEMA_PAGE,
    REWARD,
    INTERFACE_TEXT_LIST,
}
