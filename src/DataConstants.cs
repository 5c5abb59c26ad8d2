/*
 * Holds the PlayerPrefs keys and audio constants that the game's scripts read and write by name.
 */
#region DataConstants
public class DataConstants
{
    #region FOR PlayerPrefs
    public const string LEVELNAMEIDENTIFIER = "Level_";
    public const string LEVELSUNLOCKED = "LevelUnlocked";
    /// <summary>
    /// Used as a prefix with the level number appended, so level 3's medal is stored under
    /// MedalAchieved_3.
    /// </summary>
    public const string MEDALACHIEVED = "MedalAchieved_";
    public const string LEVELBESTSCORE = "Best_";
    public const string CANON = "IsCanon_";
    public const string DIAMONDS = "Diamonds";
    #endregion FOR PlayerPrefs

    #region FOR AUDIO
    public const int Neck_Sound = 0;
    public const int Body_Sound = 1;
    public const string ISMUTE = "IsMute";
    #endregion FOR AUDIO
}
#endregion DataConstants
