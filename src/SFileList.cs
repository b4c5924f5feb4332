using System.IO;

/// <summary>
/// A FILE_LIST row. FilePath and AssetName come from FileName.
/// </summary>
public struct SFileList
{
    public ushort Id;
    public ushort PathType;
    public string FileName;

    // FileName without its extension.
    public string FilePath
    {
        get { return Path.ChangeExtension(FileName, null); }
    }

    // FileName without folder and extension.
    public string AssetName
    {
        get { return Path.GetFileNameWithoutExtension(FileName); }
    }
}
