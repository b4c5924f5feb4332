/// <summary>
/// An INTERFACE_TEXT_LIST row.
/// </summary>
public struct SText
{
    public uint Id;
    public string Text;
}
