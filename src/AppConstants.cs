/*
 * Holds the string keys under which cars, levels, currency, sound and ad settings are stored in
 * player prefs, so that every reader and writer uses the same spelling.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour {
    public const string Car2 = "car2";
    public const string Car3 = "car3";
    public const string Car4 = "car4";

    public const string Level2 = "level2";
    public const string Level3 = "level3";
    public const string Level4 = "level4";
    public const string Level5 = "level5";
    public const string Level6 = "level6";
    public const string Level7= "level7";
    public const string Level8 = "level8";
    public const string Level9 = "level9";
    public const string Level10 = "level10";

    public const string Currency = "currency";
    /// <summary>
    /// Keys are case-sensitive, so this value must be matched exactly wherever it is read.
    /// </summary>
    public const string Level_Currency = "level_Currency";

    public const string IS_FIRST_TIME = "isFirstTime";
    public const string Sound = "sound";

    public const string RemoveAds = "removeAds";

}
