using UnityEngine;

/// <summary>
/// Game constants and the random reward rolls.
/// </summary>
public static class GlobalValue
{
    public const int INVALID_VALUE = -1;

    public const int MaxHorizontalLine = 4;
    public const int MaxVerticalLine = 4;
    public const int PanMax = MaxHorizontalLine * MaxVerticalLine;
    public const int clearNumIndex = 14;

    public const int MaxThema = 11;
    public const int ThemaMissionObjectMax = 3;
    public const int RewardVideoDecoObjectNumtableIdx = 3;
    public const int MaxRestoreCnt = 3;

    // Coins added at the end of a game that reached level 9.
    public const int DefRewardCoin = 10;
    // Items one coin purchase in the shop gives.
    public const int BuyItemCount = 1;

    public static bool[] IsNew = new bool[MaxThema];
    public static string GameServiceUserName = string.Empty;

    // End-of-game bonus per level, the same as CScoreRunDef.AddScoreFromSum gives for a merge.
    private static int[] m_ScoreBonusTable = new int[] { 0, 0, 5, 10, 20, 40, 80, 160, 320, 640, 2000, 5000, 10000, 15000, 20000 };

    public static void InitCommonLayerMaskField()
    {
    }

    /// <summary>
    /// Bonus for one cell at the end of the game; an empty cell (-1) or an unknown level gives 0.
    /// </summary>
    public static int GetSocreBonusTable(int numTableIdx)
    {
        if (numTableIdx < 0 || numTableIdx >= m_ScoreBonusTable.Length)
            return 0;
        return m_ScoreBonusTable[numTableIdx];
    }

    /// <summary>
    /// Picks one of the three items, each equally likely, one at a time.
    /// </summary>
    public static int GetBalloonRadnomItem(out EITEM_TYPE type)
    {
        switch (Random.Range(0, 3))
        {
            case 0:
                type = EITEM_TYPE.UNDO;
                break;
            case 1:
                type = EITEM_TYPE.UPGRADE;
                break;
            default:
                type = EITEM_TYPE.CHANGE;
                break;
        }
        return 1;
    }

    /// <summary>
    /// A random object id of the theme: 100 + theme * 10 + slot.
    /// </summary>
    public static int GetRewardRandomThemaObjectId(int themaIdx)
    {
        return 100 + themaIdx * 10 + Random.Range(0, ThemaMissionObjectMax);
    }

    /// <summary>
    /// A random object of a random theme, locked or not.
    /// </summary>
    public static int GetRewardRandomBoxThemaObjectId(out int themaIdx)
    {
        themaIdx = Random.Range(0, MaxThema);
        return GetRewardRandomThemaObjectId(themaIdx);
    }

    // A block reward challenge wins one time in two.
    public static bool GetCheckThemaBlockReward()
    {
        return Random.Range(0, 2) == 0;
    }
}
