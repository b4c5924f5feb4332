/// <summary>
/// An ANI_LIST row.
/// </summary>
public struct SAnimationDEF
{
    public ushort Id;
    public string AniName;
    public byte EndEvent;
    public float ReturnEventTime;
}
