/// <summary>
/// Declares no named members; GlobalLocal.Loacle holds a value of it.
/// </summary>
public enum ELOCAL
{
}
