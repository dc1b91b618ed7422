/*
 * Checks the shop scene opened from the main menu: browsing characters and cradles on the stage,
 * the item panel, and buying or choosing with the saved coins. The item on show is the stage's
 * last child, and the stage's ObjectIndex tracks the selected item. Purchases and choices are read
 * back through PlayerSavesManager, starting from the menu's first-start state of 100 coins with
 * the first item of each kind unlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static void OpenShop(string button)
    {
        Load("MainMenueScene");
        Press(button);
        Assert.Equal(Menus.ShopScene, Host.CurrentScene);
    }

    /// <summary>
    /// The stage's last child is the model on show.
    /// </summary>
    static string Shown3D() => Find<Stage>().transform.GetChild(Find<Stage>().transform.childCount - 1).name;

    [Fact]
    public void BrowsingSwapsTheShownItemWithoutWrapping()
    {
        OpenShop("CharactersShop");
        var stage = Find<Stage>();
        Assert.Equal("Character_Paramedic(Clone)", Shown3D());
        Assert.Null(GameObject.FindGameObjectWithTag("Ragdoll"));
        Assert.True(GameObject.Find("CharacterModeLight").GetComponent<Image>().enabled);
        // Previous at the first item stays at 0, and three presses of Next stop at 2, so browsing
        // does not wrap.
        Press("Previous");
        Assert.Equal(0, stage.ObjectIndex);
        Press("Next");
        Press("Next");
        Press("Next");
        Assert.Equal(2, stage.ObjectIndex);
        Assert.Equal("Character_BusinessMan_Suit(Clone)", Shown3D());
        // Only one child comes before the shown model, so each swap replaces the model rather than
        // adding another.
        Assert.Equal(1, stage.transform.childCount - 1);

        Press("CradleMode");
        Assert.Equal("Cradle_01(Clone)", Shown3D());
        // The cradle is posed at Euler angles (270, 220, 0).
        Assert.True(Vector3.Distance(new Vector3(270f, 220f, 0f), Find<Stage>().transform.Find("Cradle_01(Clone)").eulerAngles) < 0.01f);
        // The mode lights switch one frame after the mode change.
        Host.Frame();
        Assert.True(GameObject.Find("CradleModeLight").GetComponent<Image>().enabled);
        Assert.False(GameObject.Find("CharacterModeLight").GetComponent<Image>().enabled);
    }

    [Fact]
    public void CradleShopStartsWithTheFirstCradle()
    {
        OpenShop("CradlesShop");
        Assert.Equal("Cradle_01(Clone)", Shown3D());
        Assert.Equal("Basic cradle", TextOf("ItemName"));
    }

    [Fact]
    public void PanelShowsTheItemsData()
    {
        OpenShop("CharactersShop");
        Press("Next");
        Assert.Equal("Tourist", TextOf("ItemName"));
        // Item 1 is the Tourist, with price 80, health 150 and speed 4. The second cradle holds 3.
        Assert.Equal("80", TextOf("Price"));
        Assert.Equal(150f, SliderOf("Health"));
        Assert.Equal(4f, SliderOf("Speed"));
        Press("CradleMode");
        Press("Next");
        Assert.Equal(3f, SliderOf("Capacity"));
    }

    [Fact]
    public void BuyingUnlocksTheItemAndChoosingSelectsIt()
    {
        OpenShop("CharactersShop");
        // The first item is already owned and selected, so neither Buy nor Choose is shown.
        Assert.False(Shown("Buy"));
        Assert.False(Shown("Choose"));
        Press("Next");
        Assert.True(Shown("Buy"));
        // Buying the Tourist takes 80 of the 100 coins, leaving 20, unlocks it and hides Buy.
        Press("Buy");
        var saves = new PlayerSavesManager();
        Assert.Equal(20, saves.PlayerCoins);
        Assert.Equal(1, saves.OpenedCharacters[1]);
        Assert.False(Shown("Buy"));
        // Choosing selects it and hides Choose. Choose shows again on the item that is not
        // selected.
        Press("Choose");
        Assert.Equal(1, saves.TypeCharacter);
        Assert.False(Shown("Choose"));
        Press("Previous");
        Assert.True(Shown("Choose"));
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        OpenShop("CradlesShop");
        Press("Next");
        Press("Next");
        // With 100 coins the third cradle is not bought: the coins, its lock and the buttons stay
        // as they were.
        Press("Buy");
        var saves = new PlayerSavesManager();
        Assert.Equal(100, saves.PlayerCoins);
        Assert.Equal(0, saves.OpenedCradles[2]);
        Assert.True(Shown("Buy"));
        Assert.False(Shown("Choose"));
    }
}
