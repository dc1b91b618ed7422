/*
 * Wraps PlayerPrefs for all game saves under fixed keys. Every getter reloads from PlayerPrefs
 * before returning: all values, or the tutorial hints for the two hint getters. An instance
 * therefore reflects whatever other code has written. Every setter writes through to PlayerPrefs
 * immediately. Ownership and level progress are lists of 0/1 flags read from a prefix plus an
 * index, such as "character3". Context-menu helpers in the editor set a level, wipe saves or add
 * coins.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSavesManager : MonoBehaviour
{
    /// <summary>
    /// Level used only by the SetLevelManagment context-menu helper.
    /// </summary>
    [SerializeField]
    private int setLevelSave;

    private int adsCount;
    private int adsDisabled;
    private int typeCradle;
    private int typeCharacter;
    private int currentLevel;
    private int playerCoins;
    private int firstStartController;
    
    private string playerLanguage;
    private string playerControll;

    private List<int> openedLevels;
    private List<int> openedCradles;
    private List<int> openedCharacters;

    private List<int> hintFirstTask;
    private List<int> hintCradleCapacity;

    void Start()
    {
        GetAllSaves();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Builds savesCount flags from the keys prefix+0 through prefix+(savesCount-1). Missing keys
    /// read as 0, so the list length is always savesCount.
    /// </summary>
    private List<int> LoadListSaves(string nameSave, int savesCount)
    {
        List<int> tempState = new List<int>();
        for (int i = 0; i < savesCount; i++)
        {
            tempState.Add(PlayerPrefs.GetInt(nameSave + i));
        }

        return tempState;
    }

    /// <summary>
    /// Пулл всех сохранений
    /// </summary>
    private void GetAllSaves()
    {
        typeCradle = PlayerPrefs.GetInt("currentCradle");
        typeCharacter = PlayerPrefs.GetInt("currentCharacter");
        playerCoins = PlayerPrefs.GetInt("playerCoins");
        currentLevel = PlayerPrefs.GetInt("currentLevel");
        adsDisabled = PlayerPrefs.GetInt("adsDisabled");
        playerLanguage = PlayerPrefs.GetString("Languge");
        playerControll = PlayerPrefs.GetString("playerControll");
        adsCount = PlayerPrefs.GetInt("adsCount");
        firstStartController = PlayerPrefs.GetInt("firstStartController");

        // List sizes are fixed at 200 levels, 15 cradles and 15 characters; callers must index
        // below these counts.
        openedLevels = LoadListSaves("level",200);
        openedCradles = LoadListSaves("cradle", 15);
        openedCharacters = LoadListSaves("character", 15);
    }

    private void GetTutorialState()
    {
        hintFirstTask = LoadListSaves("hintFirstTask", 3);
        hintCradleCapacity = LoadListSaves("hintCradleCapacity", 1);
    }

    /// <summary>
    /// Uses currentLevel as cached by the last reload, from Start or any getter. With 4 cached, it
    /// writes level4 = 1 and currentLevel = 5; the cached field itself is not advanced.
    /// </summary>
    public void NextLevel()
    {
        PlayerPrefs.SetInt("currentLevel", currentLevel + 1);
        PlayerPrefs.SetInt("level" + currentLevel, 1);
    }

    /// <summary>
    /// Writes only the ownership flag; CentralPanelBuy deducts the coins separately.
    /// </summary>
    public void BuyCharacter(int index)
    {
        PlayerPrefs.SetInt("character" + index, 1);
    }

    public void BuyCradle(int index)
    {
        PlayerPrefs.SetInt("cradle" + index, 1);
    }

    #region Геттеры

    /// <summary>
    /// Tutorial hint flags load only through these two getters, not through GetAllSaves.
    /// </summary>
    public List<int> HintFirstTask
    {
        get
        {
            GetTutorialState();
            return hintFirstTask;
        }
    }

    public List<int> HintCradleCapacity
    {
        get
        {
            GetTutorialState();
            return hintCradleCapacity;
        }
    }
    public int CurrentLevel
    {
        get
        {
            GetAllSaves();
            return currentLevel;
        }
    }

    public List<int> OpenedCharacters
    {
        get
        {
            GetAllSaves();
            return openedCharacters;
        }
    }

    public List<int> OpenedCradles
    {
        get
        {
            GetAllSaves();
            return openedCradles;
        }
    }

    public List<int> OpenedLevels
    {
        get
        {
            GetAllSaves();
            return openedLevels;
        }
    }
    public int PlayerCoins
    {
        get
        {
            GetAllSaves();
            return playerCoins;
        }
        // Stores the value as given with no range check; CentralPanelBuy checks that the price is
        // affordable before subtracting.
        set
        {
            playerCoins = value;
            PlayerPrefs.SetInt("playerCoins", value);
        }

    }

    public int TypeCradle
    {
        get
        {
            GetAllSaves();
            return typeCradle;
        }

        set
        {
            typeCradle = value;
            PlayerPrefs.SetInt("currentCradle", typeCradle = value);
        }
    }

    public int TypeCharacter
    {
        get
        {
            GetAllSaves();
            return typeCharacter;
        }

        set
        {
            typeCharacter = value;
            PlayerPrefs.SetInt("currentCharacter", typeCharacter = value);
        }
    }

    public int AdsDisabled
    {
        get
        {
            GetAllSaves();
            return adsDisabled;
        }
        set
        {
            adsDisabled = value;
            PlayerPrefs.SetInt("adsDisabled", adsDisabled = value);
        }
    }

    public int AdsCount
    {
        get
        {
            GetAllSaves();
            return adsCount;
        }
        set
        {
            adsCount = value;
            PlayerPrefs.SetInt("adsCount", value);
        }
    }

    public int FirstStartController
    {
        get
        {
            GetAllSaves();
            return firstStartController;
        }
        set
        {
            firstStartController = value;
            PlayerPrefs.SetInt("firstStartController", value);
        }
    }

    public string PlayerLanguage
    {
        get
        {
            GetAllSaves();
            return playerLanguage;

        }

        set
        {
            playerLanguage = value;
            PlayerPrefs.SetString("Languge", value);
        }
    }

    public string PlayerControll
    {
        get
        {
            GetAllSaves();
            return playerControll;

        }

        set
        {
            playerControll = value;
            PlayerPrefs.SetString("playerControll", value);
        }
    }
    #endregion

    #region MethodsForSetSavesInEditor

    /// <summary>
    /// Sets currentLevel to setLevelSave and marks that level's flag as opened.
    /// </summary>
    [ContextMenu("SetLevelManagment")]
    public void SetLevelManagment()
    {
        PlayerPrefs.SetInt("currentLevel", setLevelSave);
        PlayerPrefs.SetInt("level" + setLevelSave, 1);

    }

    /// <summary>
    /// Deletes every key, including firstStart, so FirstStartGameSaves seeds defaults again on the
    /// next run.
    /// </summary>
    [ContextMenu("CleanSavesManagment")]
    public void CleanSavesManagment()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Adds 1000 coins straight to PlayerPrefs, bypassing any cached instance values.
    /// </summary>
    [ContextMenu("GiveMoney")]
    public void GiveMoney()
    {
        int moneyCount = PlayerPrefs.GetInt("playerCoins");
        PlayerPrefs.SetInt("playerCoins", moneyCount + 1000);
    }
    #endregion
}
