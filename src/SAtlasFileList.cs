/// <summary>
/// An ATLAS_LIST row. Type is an ERESOURCE_TEX_PATH value.
/// </summary>
public struct SAtlasFileList
{
    public uint Id;
    public ushort Type;
    public string AtlasPrefab;
    public string SpriteName;
}
