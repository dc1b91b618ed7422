using UnityEngine;

/// <summary>
/// Registers the game's scenes and prefabs with the engine stand-in.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Prefabs.Register();
        Gameplay.RegisterPrefabs();
        Host.RegisterScene("MainMenueScene", Menus.MainMenu);
        Host.RegisterScene(Menus.ShopScene, Menus.Shop);
        Host.RegisterScene("GameplayScene", Gameplay.Scene);
    }
}
