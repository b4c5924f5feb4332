/// <summary>
/// No named members; GlobalLocal.StoreType and GetBuildVer use this type.
/// </summary>
public enum EPAYMENT_STORE
{
}
