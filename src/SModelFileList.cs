/// <summary>
/// A MODEL_LIST row.
/// </summary>
public struct SModelFileList
{
    public uint Id;
    public string FileName;
}
