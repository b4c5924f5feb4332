/// <summary>
/// Counts the finished table loads of CDataManager.LoadAsset; Complete runs once all are in.
/// </summary>
public class CLoadCounter
{
    public int CurLoadCnt;
    public System.Action Complete;
}
