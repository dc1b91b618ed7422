using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void FirstStartGivesCoinsAndDefaultsOnce()
    {
        Application.systemLanguage = SystemLanguage.German;
        Load("MainMenueScene");
        var saves = new PlayerSavesManager();
        Assert.Equal(100, saves.PlayerCoins);
        Assert.Equal(1, saves.OpenedCradles[0]);
        Assert.Equal(1, saves.OpenedCharacters[0]);
        Assert.Equal(0, saves.TypeCradle);
        Assert.Equal("Single", saves.PlayerControll);
        Assert.Equal("German", saves.PlayerLanguage);
        Assert.Equal(0, saves.AdsCount);
        saves.PlayerCoins = 7;
        Load("MainMenueScene");
        Assert.Equal(7, saves.PlayerCoins);
        Assert.Equal("7", TextOf("Coins"));
    }
}
