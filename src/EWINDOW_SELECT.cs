/// <summary>
/// Declares no named members; its default value, zero, has no name.
/// </summary>
public enum EWINDOW_SELECT
{
}
