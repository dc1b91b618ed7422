/*
 * On Awake, seeds default saves the first time the game runs. While the "firstStart" key is still
 * 0, it selects and unlocks character 0 and cradle 0, grants 100 coins, zeroes the ad counter,
 * sets single-stick control and picks a language. It then sets the flag so later launches skip the
 * seeding.
 */
using UnityEngine;

public class FirstStartGameSaves : MonoBehaviour
{
    private PlayerSavesManager saves;
    
    void Awake()
    {
        saves = gameObject.AddComponent<PlayerSavesManager>();
        SetSaves();
    }

    void Update()
    {
        
    }

    private void SetSaves()
    {
        // GetInt returns 0 for a missing key, so a fresh install or wiped saves enter this branch.
        if (PlayerPrefs.GetInt("firstStart") == 0)
        {
            saves.TypeCharacter = 0;
            saves.TypeCradle = 0;

            PlayerPrefs.SetInt("playerCoins", 100);
            PlayerPrefs.SetInt("cradle0", 1);
            PlayerPrefs.SetInt("character0", 1);

            PlayerPrefs.SetInt("firstStart", 1);
            PlayerPrefs.SetInt("adsCount", 0);
            PlayerPrefs.SetString("playerControll", "Single");
            SetLanguage();
            
        }

    }

    private void SetLanguage()
    {
            // Only English, French, German and Russian are matched; any other system language is
            // stored as English.
            if (Application.systemLanguage == SystemLanguage.English)
            {
                PlayerPrefs.SetString("Languge", "English");
            }

            else if (Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetString("Languge", "French");
            }

            else if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetString("Languge", "German");
            }

            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                PlayerPrefs.SetString("Languge", "Russian");
            }

            else
            {
                PlayerPrefs.SetString("Languge", "English");
            }

    }
}
