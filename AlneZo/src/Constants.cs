/// <summary>
/// Keywords of the remote settings that models read from storage.
/// </summary>
public static class PlayerPrefsKey
{
    public const string store_details = "store_details";
    public const string removeads_details = "removeads_details";
    public const string block_details = "block_details";
}

public static class StoreModel
{
    /// <summary>Storage key of the watch-video multiplier index shown on the home screen.</summary>
    public const string SaveWatchIndex = "SaveWatchIndex";
}

public static class OthersData
{
    /// <summary>Storage key of the sign-in attempt count, and the count a success resets it to.</summary>
    public const string StrAndroidLoginRequestsKey = "AndroidLoginRequests";
    public const string StrAndroidLoginRequestsValue = "0";
}

public static class ProjectParam
{
    /// <summary>Text that Convert.ToBoolean reads.</summary>
    public const string True = "True";
    public const string False = "False";
    public const string YesThisIsEditor = "YesThisIsEditor";
    public const string Format_DateD = "dd-MM-yyyy";
    public const string Slash = "/";
    public const string Json = ".json";
}

public static class Constants
{
    /// <summary>
    /// Default unlocked-skin list: ids are stored as "_id_" runs, so the list starts and ends with
    /// "_" and the first skin (id 0) is unlocked from the start.
    /// </summary>
    public const string CHARACTER_DEFAULT_CHARACTERS_LIST_STRING = "_0_";
    public const string CHARACTER_KEY_CHARACTERS_LIST_STRING = "UnlockedCharacters";
    public const string CHARACTER_KEY_LAST_SELECTED_CHARACTER = "LastSelectedCharacter";
    /// <summary>Prefix of the settings switches' animation states, followed by their number.</summary>
    public const string ANIMATION_TOGGLE = "Toggle";
}

/// <summary>
/// Names PhoenixManager gives the service objects it creates.
/// </summary>
public class RootConstants
{
    public static readonly RootConstants GetInstance = new RootConstants();

    public readonly string PhoenixAds = "PhoenixAds";
    public readonly string ScoreManager = "ScoreManager";
    public readonly string MobileNativeRequest = "MobileNativeRequest";
    public readonly string CoinManager = "CoinManager";
    public readonly string PhoenixIAP = "PhoenixIAP";
    public readonly string PhoenixPermission = "PhoenixPermission";
}

public static class MyStrings
{
    /// <summary>Compared with upper-cased stored text.</summary>
    public const string True_Bool = "TRUE";
    public const string False_Bool = "FALSE";
    public const string Score150_achievementKey_1 = "Score150";
}

public static class PGConst
{
    public const string Leaderboard_1 = "HighScore";
}
