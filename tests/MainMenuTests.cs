/*
 * Checks the main menu: first-start defaults kept in PlayerPrefs, the level and coin labels,
 * language switching through the buttons and through LocalizationFacade, the control choice, scene
 * changes and the orbiting camera. Tests read and write saves through new PlayerSavesManager
 * instances, which see the same stored values, so a fresh instance reflects each change the menu
 * makes. PlayerPrefs keys set before the first Load stand for the state of an earlier session.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void FirstStartGivesCoinsAndDefaultsOnce()
    {
        // The system language is set before the first load, because the first start picks its
        // language from it.
        Application.systemLanguage = SystemLanguage.German;
        Load("MainMenueScene");
        var saves = new PlayerSavesManager();
        // The first start grants 100 coins, unlocks the first cradle and the first character, and
        // chooses single-stick control.
        Assert.Equal(100, saves.PlayerCoins);
        Assert.Equal(1, saves.OpenedCradles[0]);
        Assert.Equal(1, saves.OpenedCharacters[0]);
        Assert.Equal(0, saves.TypeCradle);
        Assert.Equal("Single", saves.PlayerControll);
        Assert.Equal("German", saves.PlayerLanguage);
        Assert.Equal(0, saves.AdsCount);
        // Reloading the menu keeps the 7 coins, so the first-start defaults are not applied a
        // second time.
        saves.PlayerCoins = 7;
        Load("MainMenueScene");
        Assert.Equal(7, saves.PlayerCoins);
        Assert.Equal("7", TextOf("Coins"));
    }

    [Fact]
    public void UnsupportedSystemLanguageStartsInEnglish()
    {
        // The menu falls back to English for Spanish, and the level label reads in English.
        Application.systemLanguage = SystemLanguage.Spanish;
        Load("MainMenueScene");
        Assert.Equal("English", new PlayerSavesManager().PlayerLanguage);
        Assert.Equal("Level 1", TextOf("LevelLabel"));
    }

    [Fact]
    public void UpperPanelShowsNextLevelAndCoins()
    {
        // With level0 and level1 both set to 1, the label offers the third level.
        PlayerPrefs.SetInt("level0", 1);
        PlayerPrefs.SetInt("level1", 1);
        Load("MainMenueScene");
        Assert.Equal("Level 3", TextOf("LevelLabel"));
        Assert.Equal("100", TextOf("Coins"));
    }

    [Fact]
    public void LanguageButtonsWrapAndTranslateEveryLabel()
    {
        Application.systemLanguage = SystemLanguage.French;
        Load("MainMenueScene");
        var images = GameObject.Find("PaginatonElements").GetComponentsInChildren<Image>();
        // Only the current language's page icon is enabled.
        Assert.Equal(new[] { "French" }, images.Where(i => i.enabled).Select(i => i.name));
        Assert.Equal("Jouer", TextOf("PlayLabel"));

        // Left from English goes to Russian, and right from Russian goes back to English, so the
        // list wraps at its ends. Every label changes along with it.
        Press("LanguageLeft");
        Assert.Equal("English", new PlayerSavesManager().PlayerLanguage);
        Press("LanguageLeft");
        Assert.Equal("Russian", new PlayerSavesManager().PlayerLanguage);
        Assert.Equal(new[] { "Russian" }, images.Where(i => i.enabled).Select(i => i.name));
        Assert.Equal("Уровень 1", TextOf("LevelLabel"));
        Assert.Equal("Играть", TextOf("PlayLabel"));
        Assert.Equal("Люльки", TextOf("CradlesShopLabel"));
        Press("LanguageRight");
        Assert.Equal("English", new PlayerSavesManager().PlayerLanguage);
        Assert.Equal("Level 1", TextOf("LevelLabel"));
    }

    [Fact]
    public void FacadeWorksOnTheSameData()
    {
        Load("MainMenueScene");
        Assert.Equal("English", LocalizationFacade.CurrentLanguageName);
        Assert.Contains("play", LocalizationFacade.GetAvailableIDS());
        Assert.Equal("play", LocalizationFacade.GetIdByText("Play"));
        Assert.Equal("", LocalizationFacade.GetTextById("no such id"));
        // The facade steps through the same list: next from English is French, and two steps back
        // from French is Russian, which has no icon.
        LocalizationFacade.NextLanguage();
        Assert.Equal("French", LocalizationFacade.CurrentLanguageName);
        Assert.Equal("Jouer", TextOf("PlayLabel"));
        LocalizationFacade.PreviousLanguage();
        LocalizationFacade.PreviousLanguage();
        Assert.Equal("Russian", LocalizationFacade.CurrentLanguageName);
        Assert.Null(LocalizationFacade.CurrentLanguageIcon);
    }

    [Fact]
    public void SavedLanguageMissingFromTheDataUsesTheFirstLanguage()
    {
        Load("MainMenueScene");
        // With a saved name that is absent from the data, the labels fall back to English, and the
        // next step lands on English.
        new PlayerSavesManager().PlayerLanguage = "Klingon";
        LocalizationFacade.ReloadLanguage();
        Assert.Equal("Play", TextOf("PlayLabel"));
        LocalizationFacade.NextLanguage();
        Assert.Equal("English", LocalizationFacade.CurrentLanguageName);
    }

    [Fact]
    public void FirstControlChoiceSavesItAndStartsTheGame()
    {
        Load("MainMenueScene");
        var menuButton = GameObject.Find("Control").GetComponent<Image>();
        Assert.Equal("SingleStickIcon", menuButton.sprite.name);
        // On the first start, Play opens the stick panel. Choosing Dual saves that control,
        // records the first choice and loads gameplay.
        Press("Play");
        Assert.True(Shown("StickPanel"));
        Press("Dual");
        Assert.Equal("Dual", new PlayerSavesManager().PlayerControll);
        Assert.Equal(1, new PlayerSavesManager().FirstStartController);
        Assert.Equal("GameplayScene", Host.CurrentScene);
    }

    [Fact]
    public void LaterControlChoiceOnlyChangesTheSprite()
    {
        // Once the first choice is recorded, the Control button only changes its icon and the menu
        // stays open.
        PlayerPrefs.SetInt("firstStartController", 1);
        Load("MainMenueScene");
        Press("Control");
        Press("Dual");
        Assert.Equal("DualStickIcon", GameObject.Find("Control").GetComponent<Image>().sprite.name);
        Assert.False(Shown("StickPanel"));
        Assert.Equal("MainMenueScene", Host.CurrentScene);
    }

    [Fact]
    public void SceneButtonsLoadTheGameAndTheShop()
    {
        PlayerPrefs.SetInt("firstStartController", 1);
        Load("MainMenueScene");
        // Time scale is set to zero to show that opening a shop restores it to 1. The cradle shop
        // also stores shop type 1.
        Time.timeScale = 0f;
        Press("CradlesShop");
        Assert.Equal(1, PlayerPrefs.GetInt("shopType"));
        Assert.Equal(Menus.ShopScene, Host.CurrentScene);
        Assert.Equal(1f, Time.timeScale);
        Press("Back");
        Press("Play");
        Assert.Equal("GameplayScene", Host.CurrentScene);
    }

    [Fact]
    public void MenuCameraOrbitsTheLookAtObject()
    {
        Load("MainMenueScene");
        var camera = GameObject.Find("Main Camera").transform;
        var target = GameObject.Find("LookAt").transform.position;
        float distance = Vector3.Distance(camera.position, target);
        Vector3 start = camera.position;
        Host.Run(1f);
        Assert.NotEqual(start, camera.position);
        // Over one second the camera moves but keeps its distance to LookAt within three decimals
        // and keeps facing it.
        Assert.Equal(distance, Vector3.Distance(camera.position, target), 3);
        Assert.True(Vector3.Distance((target - camera.position).normalized, camera.forward) < 0.01f);
    }

    [Fact]
    public void PurchasedMoneyPackAddsCoins()
    {
        Load("MainMenueScene");
        // MoneyPack reads the amount from the label's text: 500 added to the first-start 100 gives
        // 600.
        var label = new GameObject("Price").AddComponent<Text>();
        label.text = "500";
        Find<GivePurchasedGoods>().MoneyPack(label);
        Assert.Equal(600, new PlayerSavesManager().PlayerCoins);
        Assert.Equal("600", TextOf("Coins"));
    }
}
