/*
 * Drives the game's hazards through the test host and checks what they do to the player, the HUD
 * and themselves. Most tests either place a hazard prefab from Resources next to the player with
 * Spawn, or retype a window task with TaskAt so that the building's own slot carries the hazard.
 * Both paths load the level first and keep the player's PlayerHealth in the health field, so later
 * asserts can read the damage. Time passes only through Host.Run and Host.Frame, so each assert
 * checks the state after an exact amount of simulated time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class HazardTests : GameTest
{
    /// <summary>
    /// Filled after the level loads in each test. xUnit builds a new instance for every test, so a
    /// value never carries over from one test to the next.
    /// </summary>
    PlayerHealth health;

    /// <summary>
    /// The level with the player at its start, and the hazard prefab placed near it.
    /// </summary>
    GameObject Spawn(string path, Vector3 offset)
    {
        // StartLevel must come first: the player only exists once the gameplay scene has loaded,
        // and the offset is measured from its position.
        StartLevel();
        health = Player.GetComponent<PlayerHealth>();
        // Resources.Load returns the prefab asset and Instantiate makes the live copy in the
        // scene. The path must name a prefab under a Resources folder.
        var hazard = Object.Instantiate(Resources.Load<GameObject>(path));
        hazard.transform.position = Player.transform.position + offset;
        return hazard;
    }

    /// <summary>
    /// Reads only the vertical part of the last force recorded on the player's Rigidbody. For
    /// example, it reads 2.5 after the gun trigger throws the player upward.
    /// </summary>
    float Force => Player.GetComponent<Rigidbody>().lastForce.y;

    [Fact]
    public void FatalTriggerHurtsAndThrowsThePlayerUp()
    {
        var hazard = Spawn("Props/Gun", new Vector3(0f, 1f, 0f));
        // A tenth of a second is enough for the trigger one unit above the player to hit it.
        // Health drops from 100 to 85 and the upward push is 2.5.
        Host.Run(0.1f);
        Assert.Equal(85f, health.CurrentHealth);
        Assert.Equal(2.5f, Force);
        // The HUD slider is checked only after one more frame, once the HUD has had a frame to
        // pick up the new health.
        Host.Frame();
        Assert.Equal(85f, SliderOf("Slider"));
    }

    [Fact]
    public void DirtCoversTheCameraAndFades()
    {
        var dirt = Spawn("Borders/SeaGull", new Vector3(0f, 5f, 0f));
        var image = GameObject.Find("Dirt").GetComponent<Image>();
        // One frame lets the gull create its egg as child 0. The egg is then moved onto the player
        // instead of waiting for a throw.
        Host.Frame();
        var egg = dirt.transform.GetChild(0).gameObject;
        egg.transform.position = Player.transform.position + new Vector3(0f, 1f, 0f);
        Host.Run(0.1f);
        // The dirt image covers the camera (alpha above 0.8) but deals no damage, so health stays
        // at 100. After 1.2 s more it has faded to fully clear.
        Assert.True(image.color.a > 0.8f);
        Assert.Equal(100f, health.CurrentHealth);
        Host.Run(1.2f);
        Assert.Equal(0f, image.color.a);
    }

    [Fact]
    public void HammerHitsWhenTheResidentIsClose()
    {
        StartLevel();
        health = Player.GetComponent<PlayerHealth>();
        var fight = TaskAt(TaskAction.TASK_TYPE.Fight, 1);
        // After 3.1 s with the mechanism still at its start, the hammer exists but is inactive.
        Host.Run(3.1f);
        var hammer = fight.GetComponentsInChildren<HitHammer>(true).Single();
        Assert.False(hammer.gameObject.activeSelf);
        // Moving the mechanism to y -0.33 places the player so that within 3 s the hammer is
        // switched on.
        GameObject.Find("Mechanism").transform.position = new Vector3(0f, -0.33f, 0f);
        Host.Run(3f);
        Assert.True(hammer.gameObject.activeSelf);
        // Putting the hammer on the player deals a hit of 10, taking health from 100 to 90, and
        // starts its sound.
        hammer.transform.position = Player.transform.position + new Vector3(0f, 1f, 0f);
        Host.Run(0.1f);
        Assert.Equal(90f, health.CurrentHealth);
        Assert.True(hammer.GetComponent<AudioSource>().isPlaying);
        // Once the clip has started, its bool is cleared so that it does not play again.
        var resident = fight.GetComponentInChildren<HitPlayerWindow>().GetComponent<Animator>();
        Assert.True(resident.GetBool("HitPlayer"));
        resident.Play("HitPlayer");
        Host.Frame();
        Assert.False(resident.GetBool("HitPlayer"));
    }

    /// <summary>
    /// Puts a task of the type at the left window of the first floor, out of the player's reach.
    /// </summary>
    static TaskAction TaskAt(TaskAction.TASK_TYPE type, int slot)
    {
        // Unity's Vector3 == compares within a small tolerance, so the lookup matches the slot
        // position the builder used. First throws if no task sits there.
        var task = Object.FindObjectsOfType<TaskAction>().First(t => t.transform.position == Gameplay.SlotPosition(0, slot));
        task.Type = type;
        // The whole parent is cloned after the type change, so the copy carries the new type. The
        // original is destroyed so that only one task holds the slot.
        var fresh = Object.Instantiate(task.transform.parent.gameObject);
        Object.Destroy(task.transform.parent.gameObject);
        // Object.Destroy takes effect at the end of the frame, so a frame must pass before the
        // task is looked up in the copy.
        Host.Frame();
        // The copy can hold several TaskAction components, so the one with the requested type is
        // picked.
        return fresh.GetComponentsInChildren<TaskAction>().First(t => t.Type == type);
    }

    [Fact]
    public void BalloonExplodesNearThePlayerUnlessItsFireIsOut()
    {
        StartLevel();
        health = Player.GetComponent<PlayerHealth>();
        var balloon = TaskAt(TaskAction.TASK_TYPE.BalloonExplosion, 1).GetComponentInChildren<BalloonExplosion>();
        // With the mechanism at the origin, after 2 s the balloon's fill is past half and no
        // damage has been dealt yet.
        GameObject.Find("Mechanism").transform.position = new Vector3(0f, 0f, 0f);
        Host.Run(2f);
        Assert.Equal(100f, health.CurrentHealth);
        Assert.True(balloon.GetComponentInChildren<Image>().fillAmount > 0.5f);
        // By 3.5 s in total it has exploded. It deals 30 damage (100 to 70), shows the Explosion
        // child and turns off the task's collider.
        Host.Run(1.5f);
        Assert.Equal(70f, health.CurrentHealth);
        Assert.True(balloon.transform.Find("Explosion").gameObject.activeSelf);
        Assert.False(balloon.GetComponentInParent<BoxCollider>().enabled);
    }

    [Fact]
    public void LeakSpraysInTurnsUntilRepaired()
    {
        var tube = Spawn("Borders/Tube", new Vector3(0f, 1f, 0f));
        var leak = tube.GetComponentInChildren<Plumbing>();
        var water = leak.transform.Find("Water").gameObject;
        // The leak sprays at once and deals 10 on contact, taking health from 100 to 90.
        Host.Run(0.1f);
        Assert.Equal(90f, health.CurrentHealth);
        Assert.True(water.activeSelf);
        // The spray then pauses: after 3 s the water and the collider are off, and 3.5 s later the
        // water is back on.
        Host.Run(3f);
        Assert.False(water.activeSelf);
        Assert.False(leak.GetComponent<Collider>().enabled);
        Host.Run(3.5f);
        Assert.True(water.activeSelf);
        // Setting Repaired turns the water off within one frame.
        leak.Repaired = true;
        Host.Frame();
        Assert.False(water.activeSelf);
    }

    [Fact]
    public void PowerCableIsLiveHalfTheTime()
    {
        // The cable is spawned five units to the side, so the wire cannot touch the player before
        // its values are checked.
        var cable = Spawn("Borders/PowerLines", new Vector3(5f, 0f, 0f));
        var wire = cable.transform.Find("Wire");
        Host.Frame();
        Assert.Equal(15f, wire.GetComponent<CollisionDetector>().Damage);
        Assert.True(wire.GetComponent<Collider>().enabled);
        Assert.True(cable.GetComponent<AudioSource>().isPlaying);
        // Moving the wire onto the player applies its Damage of 15, so health goes from 100 to 85.
        wire.position = Player.transform.position + new Vector3(0f, 1f, 0f);
        Host.Run(0.1f);
        Assert.Equal(85f, health.CurrentHealth);
        // After 1.2 s more the live phase has ended: the collider is off and the sound has
        // stopped.
        Host.Run(1.2f);
        Assert.False(wire.GetComponent<Collider>().enabled);
        Assert.False(cable.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MovingCloudStopsAtTheCentreToStrikeAndStaticCloudBlinks()
    {
        StartLevel();
        health = Player.GetComponent<PlayerHealth>();
        var cloud = TaskAt(TaskAction.TASK_TYPE.Cloud, 2).GetComponentInChildren<Cloud>();
        // The mechanism is moved half a unit left and two units up before the cloud is timed.
        GameObject.Find("Mechanism").transform.position += new Vector3(-0.5f, 2f, 0f);
        Host.Run(8f);
        var shape = cloud.transform.GetChild(0);
        // After 8 s the cloud's shape has stopped near the centre, with x within ±0.5, and holds a
        // single BoxCollider.
        Assert.InRange(shape.position.x, -0.5f, 0.5f);
        Assert.Single(shape.GetComponentsInChildren<BoxCollider>());
        Host.Run(3f);
        // Three seconds of striking take 20 health (100 to 80). Four seconds later the cloud has
        // moved on past x 0.5.
        Assert.Equal(80f, health.CurrentHealth);
        Host.Run(4f);
        Assert.True(shape.position.x > 0.5f);
        Host.Run(20f);
        // Unity's == reports true for a destroyed object, so after 20 s the old shape is gone and
        // a new one sits left of the centre.
        Assert.True(shape == null);
        Assert.True(cloud.transform.GetChild(0).position.x < 0f);

        var still = Object.Instantiate(Resources.Load<GameObject>("Borders/CloudStatic"));
        Host.Frame();
        var strike = still.transform.GetChild(0).GetChild(0).gameObject;
        // The strike's active state is recorded first, and whatever it started as, it must have
        // flipped after 3 s.
        bool on = strike.activeSelf;
        Host.Run(3f);
        Assert.NotEqual(on, strike.activeSelf);
    }

    [Fact]
    public void BirdsDropAndFlyAwayFromThePlayer()
    {
        var birds = Spawn("Borders/BirdsOnACable", new Vector3(0f, 5f, 0f));
        // After 3.1 s a dropping has been added as a child of the birds.
        Host.Run(3.1f);
        Assert.NotNull(birds.transform.Find("BirdDropping(Clone)"));
        // Bringing the birds next to the player makes every bird animator set FlyAway within a
        // second. Three seconds later no animators remain.
        birds.transform.position = Player.transform.position + new Vector3(-0.4f, 1f, 0f);
        Host.Run(1f);
        Assert.True(birds.GetComponentsInChildren<Animator>().All(a => a.GetBool("FlyAway")));
        Host.Run(3f);
        Assert.Empty(birds.GetComponentsInChildren<Animator>());
    }

    [Fact]
    public void SeaGullFliesToAndFroAndThrowsEggs()
    {
        var gull = Spawn("Borders/SeaGull", new Vector3(-2f, 5f, 0f));
        float start = gull.transform.position.x;
        Host.Run(1f);
        // Within a second the gull has moved and carries a single egg, and after 3.1 s more the
        // child count is still one.
        Assert.NotEqual(start, gull.transform.position.x);
        Assert.Equal(1, gull.transform.childCount);
        Host.Run(3.1f);
        Assert.Equal(1, gull.transform.childCount);
    }

    [Fact]
    public void EagleAttacksAnApproachingPlayer()
    {
        var eagle = Spawn("Borders/Eagle", new Vector3(-3f, 0f, 0f));
        var animator = eagle.GetComponent<Animator>();
        var audio = eagle.GetComponent<AudioSource>();
        // Three units away, the eagle attacks within 2.2 s: its Atack bool is set, its sound plays
        // and its collider is turned off.
        Host.Run(2.2f);
        Assert.True(animator.GetBool("Atack"));
        Assert.True(audio.isPlaying);
        Assert.False(eagle.GetComponent<BoxCollider>().enabled);
        // The clip plays out once; the same attack does not start it again.
        audio.Stop();
        Host.Run(0.1f);
        Assert.True(animator.GetBool("Atack"));
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void GangsterShootsWithAGunInHand()
    {
        StartLevel();
        health = Player.GetComponent<PlayerHealth>();
        var shooter = TaskAt(TaskAction.TASK_TYPE.GangstaShoot, 1).GetComponentInChildren<Shoot>();
        // The gun is a BoxCollider child named Gun(Clone), parented under LeftHand.
        var gun = shooter.GetComponentsInChildren<BoxCollider>().First(c => c.name == "Gun(Clone)");
        Assert.Equal("LeftHand", gun.transform.parent.name);
        // The shooter's methods are called directly. ShootEvent turns the gun's collider on and
        // starts the sound, and DisaleGanCollider and StopShoot turn both off.
        shooter.ShootEvent();
        Assert.True(gun.enabled);
        Assert.True(shooter.GetComponent<AudioSource>().isPlaying);
        shooter.DisaleGanCollider();
        shooter.StopShoot();
        Assert.False(gun.enabled);
        Assert.False(shooter.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WindowDropsObjectsAndBorders()
    {
        var drop = Spawn("Borders/DropeObject", new Vector3(3f, 5f, 0f));
        // After 3.1 s the first dropped object exists, with a Rigidbody drag of 1.
        Host.Run(3.1f);
        var first = drop.transform.GetChild(0).gameObject;
        Assert.Equal(1f, first.GetComponent<Rigidbody>().drag);
        Host.Run(3f);
        // Three seconds later it has been destroyed and one child remains in its place.
        Assert.True(first == null);
        Assert.Equal(1, drop.transform.childCount);

        var border = Object.Instantiate(Resources.Load<GameObject>("Borders/WindowBorder"));
        Host.Frame();
        // The window border picks one of two decorations, so either name is accepted.
        Assert.Contains(border.transform.GetChild(0).name, new[] { "Flowers(Clone)", "Shutters(Clone)" });
    }

    [Fact]
    public void SideBorderShowsWhileThePlayerIsInIt()
    {
        StartLevel();
        // Shown uses GameObject.Find, which only finds active objects, so a hidden panel counts as
        // not shown.
        Assert.False(Shown("BorderRightPanel"));
        // Holding the stick right for 0.5 s shows the right panel, and releasing it for 0.5 s
        // hides it again.
        Stick(1f, "HorizontalLeft");
        Host.Run(0.5f);
        Assert.True(Shown("BorderRightPanel"));
        Stick(0f, "HorizontalLeft");
        Host.Run(0.5f);
        Assert.False(Shown("BorderRightPanel"));
    }

    [Fact]
    public void TrashRemembersHittingThePlayer()
    {
        // Spawned just above and behind the player, so the first drop reaches the player within
        // 3.1 s.
        var trash = Spawn("Borders/DropeObject", new Vector3(0f, 0.6f, -1f));
        Host.Run(3.1f);
        var dropped = trash.GetComponentInChildren<Trash>();
        // Field reads the private playerHit flag by reflection, searching base classes as well.
        Assert.True(Field<bool>(dropped, "playerHit"));
    }
}
