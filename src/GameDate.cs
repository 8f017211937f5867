using UnityEngine;

/// <summary>
/// The player's saved data, and the state one race hands on to the next.
/// </summary>
public static class GameDate
{
    /// <summary>
    /// Saved under "playerLevel", the key LevelLoader and GameManager.SavePlayerProgress use.
    /// </summary>
    public static int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("playerLevel", 1); }
        set { PlayerPrefs.SetInt("playerLevel", value); }
    }

    /// <summary>
    /// Raised whenever CurrentGold is set.
    /// </summary>
    public static event System.Action CheckCurrentGold;

    public static int CurrentGold
    {
        get { return PlayerPrefs.GetInt("CurrentGold", 0); }
        set
        {
            PlayerPrefs.SetInt("CurrentGold", value);
            if (CheckCurrentGold != null)
            {
                CheckCurrentGold();
            }
        }
    }

    /// <summary>
    /// Saved under "selectedSkin", the key CharacterSkin reads.
    /// </summary>
    public static int CurrentChooseSkinID
    {
        get { return PlayerPrefs.GetInt("selectedSkin", 0); }
        set { PlayerPrefs.SetInt("selectedSkin", value); }
    }

    public static bool GameMusic
    {
        get { return PlayerPrefs.GetInt("GameMusic", 1) == 1; }
        set { PlayerPrefs.SetInt("GameMusic", value ? 1 : 0); }
    }

    public static bool HasShowStartPanelGuide
    {
        get { return PlayerPrefs.GetInt("HasShowStartPanelGuide", 0) == 1; }
        set { PlayerPrefs.SetInt("HasShowStartPanelGuide", value ? 1 : 0); }
    }

    /// <summary>
    /// GameManager's trial skin under the name CharacterSkin reads.
    /// </summary>
    public static bool PlayerTrySkinState
    {
        get { return GameManager.TrySkinState; }
        set { GameManager.TrySkinState = value; }
    }

    public static int PlayerTrySkinStateSkinID
    {
        get { return GameManager.TrySkinID; }
        set { GameManager.TrySkinID = value; }
    }

    public static int CurrentAdSkinIndex;
    public static bool PlayerWinGame;
    public static bool PlayerPKMode;
    public static int PlayerPKModeCount;
    public static int CurrentPKEmenySkinID;
    public static string CurrentPKEmenyName;

    /// <summary>
    /// True while skin i is locked; a pre-unlocked skin never is.
    /// </summary>
    public static bool GetSkinLockState(int i)
    {
        CharacterInfo skin = (CharacterInfo)SkinsDate.Instance.SkinsDateObjects[i];
        return !skin.isPreUnlocked && PlayerPrefs.GetInt("SkinUnlock" + i, 0) == 0;
    }

    public static void SetSkinUnlockState(int i)
    {
        PlayerPrefs.SetInt("SkinUnlock" + i, 1);
    }
}
