/// <summary>
/// ToString() is the asset name; the text tables are 0-3.
/// </summary>
public enum EDATA_IN_COMMON_ASSET_NAME
{
    ANI_LIST,
    ATLAS_LIST,
    FILE_LIST,
    MODEL_LIST,
}
