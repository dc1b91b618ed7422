using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The main menu and the shop, as the level designer laid them out, and the shop's prefabs.
/// </summary>
public static class Menus
{
    public const string ShopScene = "ShopScene";

    static CharactersData.BuyObjectData Item(string name, string type, int index, int price, int health, int speed, int capacity)
    {
        return new CharactersData.BuyObjectData
        {
            objectName = name, nameForGame = name, typeObject = type, index = index, price = price,
            health = health, workSpeed = speed, capacity = capacity, takePeopleAwayTime = 3f
        };
    }

    public static readonly CharactersData.BuyObjectData[] Characters =
    {
        Item("Character_Paramedic", "Character", 0, 0, 100, 3, 0),
        Item("Character_Tourist", "Character", 1, 80, 150, 4, 0),
        Item("Character_BusinessMan_Suit", "Character", 2, 250, 200, 6, 0),
    };

    public static readonly CharactersData.BuyObjectData[] Cradles =
    {
        Item("Cradle_01", "Cradle", 0, 0, 0, 0, 2),
        Item("Cradle_02", "Cradle", 1, 90, 0, 0, 3),
        Item("Cradle_03", "Cradle", 2, 300, 0, 0, 4),
    };

    public static CharactersData ShopData(Transform parent)
    {
        return Add<CharactersData>(Obj("CharactersData", parent), "characters", Characters, "cradles", Cradles);
    }

    public static void MainMenu()
    {
        var camera = Obj("Main Camera", null, 0f, 3f, -8f);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<MainCameraMove>(camera, "speedRotation", 10f);
        Obj("LookAt", null, 0f, 1f, 0f);
        Add<FirstStartGameSaves>(Obj("FirstStart"));

        var canvas = Obj("Canvas").transform;
        var upper = Obj("UpperPanel", canvas);
        Add<PlayerSavesManager>(upper);
        Add<MainMenuUpperPanel>(upper,
            "levelProgress", Label("LevelLabel", upper.transform, "", "level"),
            "playerCoins", Label("Coins", upper.transform, ""));
        Add<GivePurchasedGoods>(upper);

        var paginator = Add<Paginator>(Obj("Paginator", canvas));
        var elements = Obj("PaginatonElements", paginator.transform).transform;
        foreach (var language in new[] { "English", "French", "German", "Russian" })
        {
            Image(language, elements, language);
        }
        Button("LanguageLeft", paginator.transform, paginator.ButtonLeft);
        Button("LanguageRight", paginator.transform, paginator.ButtonRght);

        var loader = Add<ButtonLoadScene>(Obj("SceneLoader", canvas));
        Button("Play", canvas, loader.MainMenueButton, "play");
        Button("CharactersShop", canvas, () => { loader.SetTypeShopForLoad(0); loader.LoadScenebyName(ShopScene); }, "characters");
        Button("CradlesShop", canvas, () => { loader.SetTypeShopForLoad(1); loader.LoadScenebyName(ShopScene); }, "cradles");

        var sticks = Add<UpdateStickControll>(Obj("StickControll", canvas));
        var panel = Panel("StickPanel", sticks.transform, false);
        Label("ControlLabel", panel.transform, "", "control");
        Set(sticks, "panel", panel);
        Set(sticks, "stickSingleButton", Button("Single", panel.transform));
        Set(sticks, "stickDualButton", Button("Dual", panel.transform));
        Set(sticks, "mainMenuButton", Button("Control", canvas, sticks.ShowPanel));
        Set(sticks, "controlImages", new[] { Named<Sprite>("DualStickIcon"), Named<Sprite>("SingleStickIcon") });
    }

    public static void Shop()
    {
        var camera = Obj("Main Camera", null, 0f, 1.5f, -5f);
        camera.tag = "MainCamera";
        Add<Camera>(camera);

        var stage = Add<Stage>(Obj("Stage"));
        ShopData(stage.transform);

        var canvas = Obj("Canvas").transform;
        var show = Add<CentralPanelShowData>(Obj("ItemPanel", canvas),
            "nameObjectField", Label("ItemName", canvas, "", Characters[0].objectName),
            "price", Label("Price", canvas, ""),
            "healthObject", Slider("Health", canvas, 300f),
            "speedObject", Slider("Speed", canvas, 10f),
            "cradleCapacity", Slider("Capacity", canvas, 6f));
        var buy = Add<CentralPanelBuy>(Obj("BuyPanel", canvas),
            "characterInfo", Panel("CharacterInfoPanel", canvas),
            "cradleInfo", Panel("CradleInfoPanel", canvas));
        Set(buy, "buttonBuy", Button("Buy", canvas, buy.BuyObject, "buy"));
        Set(buy, "buttonChoose", Button("Choose", canvas, buy.SelectObject, "choose"));
        Add<ButtonsTrigger>(Obj("ModeButtons", canvas),
            "chrTrigger", Image("CharacterModeLight", canvas),
            "crdTrigger", Image("CradleModeLight", canvas));

        void Refresh()
        {
            stage.LoadObject();
            show.PassDataObject();
            buy.ShowButton();
        }

        Button("Next", canvas, () => { stage.ChangeIndexUp = 1; Refresh(); });
        Button("Previous", canvas, () => { stage.ChangeIndexDown = 1; Refresh(); });
        Button("CharacterMode", canvas, () => { stage.ChracterShop(); stage.CangeIndexZero = 0; Refresh(); });
        Button("CradleMode", canvas, () => { stage.CradleShop(); stage.CangeIndexZero = 0; Refresh(); });
        var loader = Add<ButtonLoadScene>(Obj("SceneLoader", canvas));
        Button("Back", canvas, () => loader.LoadScenebyName("MainMenueScene"), "back");
    }
}
