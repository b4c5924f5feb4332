using Firebase.Analytics;

/// <summary>
/// Sends the game's analytics events to Firebase Analytics.
/// </summary>
public class CFireBaseManager
{
    public enum LogType
    {
        Login,
        RewardVideoAdMobOpening,
        Buy_ItemUndo,
        Buy_ItemUpgrade,
        Buy_ItemClean,
        Buy_RandomBox,
        ThemaMissionClear,
        ThemaMissionClear3Star,
    }

    // value 가 -1 이면 파라미터 없이 보낸다
    public void LogEvent(LogType type, int value = -1)
    {
        if (value == -1)
            FirebaseAnalytics.LogEvent(type.ToString());
        else
            FirebaseAnalytics.LogEvent(type.ToString(), "value", value);
    }
}
