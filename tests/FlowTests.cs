/*
 * Plays the gameplay flow of a started level through the shared test helpers. It covers rescues
 * and lost passengers, the full-cradle hint, and the SOS saucer. It also covers saucer fire and
 * falling that lose the game, and interstitial counting with its opt-out. It ends with continuing
 * by rewarded video, winning at the exit, doubling coins, and the last level. Time advances only
 * through Host.Run and Host.Frame, so each wait sets when an assertion is made.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : GameTest
{
    /// <summary>
    /// Lifts to the rescue window on the second floor and waits there until the rescue is done.
    /// </summary>
    static void Rescue()
    {
        Lift(4f);
        // The wait gives the rescue time to complete before anything is checked.
        Host.Run(3.5f);
    }

    /// <summary>
    /// The whole of level 0 as a player plays it, up to the exit.
    /// </summary>
    static void PlayLevelZero()
    {
        Lift(2f);
        Host.Run(3f);
        Lift(2f);
        Host.Run(4f);
        // The SOS press comes after the second rescue wait and before the last lifts toward the
        // exit.
        Press("SOS");
        Host.Run(1f);
        Lift(2f);
        Host.Run(3f);
        Lift(3f);
    }

    [Fact]
    public void RescueTakesAPassengerAndAFarPassengerIsLost()
    {
        StartLevel();
        Rescue();
        var passenger = Find<MobSaved>();
        Assert.NotNull(passenger);
        // One passenger aboard: capacity 1, the saved slider full at 1, and 30 points.
        Assert.Equal(1, Find<CradleData>().CurrentCradleCapacity);
        Assert.Equal(1f, SliderOf("SavedSlider"));
        Assert.Equal(30, Find<PlayerLevelScore>().LevelScore);

        Lift(2f);
        // Lifting away immediately loses the passenger, and capacity and score drop back to 0.
        Assert.Equal(0, Find<CradleData>().CurrentCradleCapacity);
        Assert.Equal(0, Find<PlayerLevelScore>().LevelScore);
        var body = passenger.gameObject;
        Host.Run(2f);
        // Unity's overloaded == tells a destroyed object from a live one: the body still exists 2
        // s later but is gone 4.5 s after the lift.
        Assert.True(body != null);
        Host.Run(2.5f);
        Assert.True(body == null);
    }

    [Fact]
    public void PassengerLostWhileItsRewardIsCountedShowsTheLowerScore()
    {
        StartLevel();
        Rescue();
        // The HUD counts the reward up over time, so right after the rescue it must not yet read
        // 30.
        Assert.NotEqual("30", TextOf("LevelScore"));
        // It falls from the cradle while the HUD still counts its reward up.
        Find<MobSaved>().transform.position += new Vector3(0f, -2f, 0f);
        Host.Run(0.1f);
        // Both the stored score and the HUD text must fall to 0 within 0.1 s, not finish counting
        // to 30.
        Assert.Equal(0, Find<PlayerLevelScore>().LevelScore);
        Assert.Equal("0", TextOf("LevelScore"));
    }

    [Fact]
    public void FullCradleStopsRescuesAndHintsOnce()
    {
        StartLevel();
        // The test treats 2 as a full cradle, so the rescue must add no passenger and no score.
        Find<CradleData>().CurrentCradleCapacity = 2;
        Rescue();
        Assert.Null(Find<MobSaved>());
        Assert.Equal(0, Find<PlayerLevelScore>().LevelScore);
        Assert.True(Shown("CapacityHintPanel"));
        GameObject.Find("CapacityHintPanel").SetActive(false);
        Host.Run(0.5f);
        // After the panel is hidden by hand it must stay hidden, so the hint shows only once.
        Assert.False(Shown("CapacityHintPanel"));
    }

    [Fact]
    public void SosSaucerTakesThePassengersAway()
    {
        StartLevel();
        Press("SOS");
        // With nobody aboard, SOS spawns no saucer.
        Assert.Null(GameObject.Find("UFOSaver(Clone)"));
        Rescue();
        var passenger = Find<MobSaved>().gameObject;
        var light = GameObject.Find("Directional Light").GetComponent<Light>();
        Press("SOS");
        var saver = GameObject.Find("UFOSaver(Clone)").transform;
        float height = passenger.transform.position.y;
        // A saucer right of the centre flies left to it.
        saver.position = new Vector3(-saver.position.x, saver.position.y, saver.position.z);
        // Right after SOS the stick is hidden, and capacity and saved slider are already back to
        // 0.
        Assert.False(Shown("SingleStick"));
        Assert.Equal(0, Find<CradleData>().CurrentCradleCapacity);
        Assert.Equal(0f, SliderOf("SavedSlider"));
        Host.Run(1f);
        // The light must have changed from 1.5 after one second of the flight; it is expected back
        // at 1.5 once the saucer is gone.
        Assert.NotEqual(1.5f, light.intensity);
        Host.Run(2.5f);
        Assert.True(Shown("SingleStick"));
        Lift(2f);
        Assert.Equal(30, Find<PlayerLevelScore>().LevelScore);
        // The saucer must have closed to within 0.25 of x 0 and lifted the passenger more than one
        // unit.
        Assert.True(Mathf.Abs(saver.position.x) <= 0.25f && passenger.transform.position.y > height + 1f);
        Host.Run(6f);
        Assert.True(passenger == null);
        Assert.Null(GameObject.Find("UFOSaver(Clone)"));
        Assert.Equal(1.5f, light.intensity);
    }

    [Fact]
    public void SaucerFireLosesTheGameAndShowsTheScore()
    {
        StartLevel();
        Lift(4f);
        var health = Player.GetComponent<PlayerHealth>();
        Host.Run(3f);
        Assert.InRange(health.CurrentHealth, 1f, 99f);
        // The HUD slider carries the same value as the player's health.
        Assert.Equal(health.CurrentHealth, SliderOf("Slider"));
        Host.Run(15f);
        Assert.Equal(0f, health.CurrentHealth);
        Assert.True(Player.transform.Find("Ragdoll").gameObject.activeSelf);
        Assert.True(Shown("LossPanel"));
        Assert.Equal("30", TextOf("LossScore"));
        // The loss counts one ad step, and Replay must not count another.
        Assert.Equal(1, PlayerPrefs.GetInt("adsCount"));
        Press("Replay");
        Assert.Equal(1, PlayerPrefs.GetInt("adsCount"));
        Assert.False(Shown("LossPanel"));
        Assert.Equal(100f, Player.GetComponent<PlayerHealth>().CurrentHealth);
    }

    [Fact]
    public void FallingOffTheCradleIsLethal()
    {
        StartLevel();
        // Dropped 1.6 below the cradle, the player must be unparented and the game lost within 1.2
        // s.
        Player.transform.position += new Vector3(0f, -1.6f, 0f);
        Host.Run(1.2f);
        Assert.Null(Player.transform.parent);
        Assert.True(Shown("LossPanel"));
    }

    [Fact]
    public void EveryThirdLossShowsAnInterstitialUnlessAdsAreDisabled()
    {
        StartLevel();
        PlayerPrefs.SetInt("adsCount", 3);
        Player.GetComponent<PlayerHealth>().HitPlayer(1000f);
        Host.Run(1.2f);
        Assert.Equal(1, Appodeal.InterstitialsShown);
        // A loss with the counter at 3 shows one interstitial and sets the counter to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("adsCount"));

        Load("MainMenueScene");
        // StopAds in the menu must persist into the next gameplay scene, so the same setup shows
        // the loss panel but no second interstitial.
        Find<GivePurchasedGoods>().StopAds();
        PlayerPrefs.SetInt("adsCount", 3);
        Load("GameplayScene");
        Player.GetComponent<PlayerHealth>().HitPlayer(1000f);
        Host.Run(1.2f);
        Assert.True(Shown("LossPanel"));
        Assert.Equal(1, Appodeal.InterstitialsShown);
    }

    [Fact]
    public void RewardedVideoContinuesWithFullHealthAndABriefImmortality()
    {
        StartLevel();
        var health = Player.GetComponent<PlayerHealth>();
        health.HitPlayer(1000f);
        Host.Run(1.2f);
        Press("ContinueAd");
        Assert.False(Shown("LossPanel"));
        Assert.Equal(100f, health.CurrentHealth);
        Assert.False(Player.transform.Find("Ragdoll").gameObject.activeSelf);
        Assert.True(Player.transform.Find("Model").gameObject.activeSelf);
        health.HitPlayer(50f);
        // A 50-point hit right after continuing must leave health at 100.
        Assert.Equal(100f, health.CurrentHealth);
        var mesh = Player.transform.Find("Model").GetComponent<SkinnedMeshRenderer>();
        bool blinked = false;
        for (int i = 0; i < 50; i++)
        {
            Host.Frame();
            // During immortality the model's mesh must be hidden on at least one of the 50 frames.
            blinked |= !mesh.enabled;
        }
        Assert.True(blinked);
        Host.Run(2.5f);
        Assert.True(mesh.enabled);
        health.HitPlayer(50f);
        // After 2.5 more seconds the mesh is visible and a 50-point hit takes effect.
        Assert.Equal(50f, health.CurrentHealth);
    }

    [Fact]
    public void NoFilledVideoLeavesTheLossPanel()
    {
        StartLevel();
        Appodeal.NoFill = true;
        Player.GetComponent<PlayerHealth>().HitPlayer(1000f);
        Host.Run(1.2f);
        Press("ContinueAd");
        Assert.True(Shown("LossPanel"));
        // Without a video the panel stays, its continue button turns non-interactive and health
        // stays 0.
        Assert.False(GameObject.Find("ContinueAd").GetComponent<Button>().interactable);
        Assert.Equal(0f, Player.GetComponent<PlayerHealth>().CurrentHealth);
    }

    [Fact]
    public void ReachingTheExitWinsAndExitAddsTheCoins()
    {
        StartLevel();
        PlayLevelZero();
        var arrow = GameObject.Find("ExitPointer(Clone)").transform;
        // The arrow turns toward the exit, whatever depth the cradle stands at.
        GameObject.Find("Mechanism").transform.position += new Vector3(0f, 0f, 1f);
        Host.Run(0.1f);
        // With the mechanism pushed one unit deeper, the arrow must still point at z angle 0.
        Assert.Equal(0f, arrow.eulerAngles.z, 3);
        Assert.True(Shown("WinPanel"));
        Assert.Equal("50", TextOf("WinScore"));
        // The saved level advances from 0 to 1, and the menu then shows Level 2.
        Assert.Equal(1, new PlayerSavesManager().CurrentLevel);
        Press("Exit");
        Assert.Equal("MainMenueScene", Host.CurrentScene);
        Assert.Equal("150", TextOf("Coins"));
        Assert.Equal("Level 2", TextOf("LevelLabel"));
    }

    [Fact]
    public void ExitWithGoalsUnmetDoesNothing()
    {
        StartLevel();
        // Lifting straight up without the rescues must neither win nor spawn the exit pointer, and
        // the saved level stays 0.
        Lift(9f);
        Assert.False(Shown("WinPanel"));
        Assert.Null(GameObject.Find("ExitPointer(Clone)"));
        Assert.Equal(0, new PlayerSavesManager().CurrentLevel);
    }

    [Fact]
    public void DoubleCoinsVideoAfterAContinueDoublesTheReward()
    {
        StartLevel();
        Player.GetComponent<PlayerHealth>().HitPlayer(1000f);
        Host.Run(1.2f);
        Press("ContinueAd");
        PlayLevelZero();
        Press("DoubleCoins");
        Host.Run(2.5f);
        // The doubled video turns the 50 reward into 100, and 2.5 s lets it be shown.
        Assert.Equal("100", TextOf("WinScore"));
        Press("Exit");
        Assert.Equal("200", TextOf("Coins"));
    }

    [Fact]
    public void PassingTheLastLevelShowsTheGameIsWon()
    {
        StartLevel(1);
        // Lists with room for more entries than they hold.
        Find<LevelsSettings>().Levels[1].finalLevelConditions.Capacity = 8;
        Find<PlayerManager>().LoadTasksData();
        Find<LevelsSettings>().LevelsManual.Capacity = 8;
        Lift(4f);
        Host.Run(3f);
        Lift(4f);
        // Winning the last level shows the game-won screen instead of the ordinary win panel.
        Assert.True(Shown("GameIsWin"));
        Assert.False(Shown("WinPanel"));
    }
}
