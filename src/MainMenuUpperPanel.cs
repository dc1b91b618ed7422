/*
 * Shows the player's coins and level progress in the main menu's top panel, reading both from
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUpperPanel : MonoBehaviour
{
    [SerializeField] Text levelProgress;
    [SerializeField] Text playerCoins;
    PlayerSavesManager svs = new PlayerSavesManager();

    void Start()
    {
        ShowLevelProgress();
        ShowPlayerCoins();
    }

    public void ShowLevelProgress()
    {
        List<int> openedLevels = new List<int>();
        openedLevels = svs.OpenedLevels;
        int levelsCount = 0;

        for (int i = 0; i < openedLevels.Count; i++)
        {
            if (openedLevels[i] == 1)
            {
                levelsCount++;
            }
        }
        // Appends to the label's existing text. The number is the count of opened levels plus one,
        // so two set flags show 3.
        levelProgress.text += levelsCount + 1;
    }

    public void ShowPlayerCoins()
    {
        int coins = svs.PlayerCoins;
        playerCoins.text = coins.ToString();
    }
}
