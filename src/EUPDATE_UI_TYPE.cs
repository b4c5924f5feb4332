/// <summary>
/// None, UpDataCoin or UpDataItem, numbered 0 to 2 in order.
/// </summary>
public enum EUPDATE_UI_TYPE
{
    None,
    UpDataCoin,
    UpDataItem,
}
