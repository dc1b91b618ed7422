using UnityEngine;
using static Build;

/// <summary>
/// The prefabs under Resources that the scripts load and read parts of; everything else they
/// load is art, left to the stand-in's blank placeholders.
/// </summary>
public static class Prefabs
{
    public static readonly string[] CharacterNames =
    {
        "Character_GamerGirl", "Character_Grandma", "Character_Grandpa_01", "Character_HipsterGirl",
        "Character_Hobo", "Character_Paramedic", "Character_ShopKeeper", "Character_SummerGirl",
        "Character_Tourist", "Character_Female_Coat", "Character_Male_Jacket", "Character_BusinessMan_Shirt",
        "Character_BusinessMan_Suit", "Character_BusinessWoman", "Character_Female_Jacket", "Character_Gangster_Angry"
    };

    public static void Register()
    {
        foreach (var name in CharacterNames)
        {
            Host.Asset("Characters/" + name, () => Character(name));
        }
        foreach (var cradle in Menus.Cradles)
        {
            Host.Asset("Cradles/" + cradle.objectName, () => Cradle(cradle.objectName));
        }
        Host.Asset("Props/UFOSaver", () =>
        {
            var root = Obj("UFOSaver");
            Add<UFOSaver>(root, "timeSave", 3f, "lightImg", Obj("Beam", root.transform));
            return root;
        });
        Host.Asset("Props/ExitPointer", () => { var root = Obj("ExitPointer"); Add<ExitLevelPointer>(root, "deltaPos", new Vector3(0f, 2.2f, 0f)); return root; });
        Host.Asset("Props/Gun", () => Hazard(Obj("Gun"), 15f, false));
        Host.Asset("Props/Hammer", () =>
        {
            var root = Obj("Hammer");
            Add<AudioSource>(root);
            Add<BoxCollider>(root, "isTrigger", true, "size", new Vector3(0.4f, 0.4f, 0.4f));
            Add<HitHammer>(root, "damage", 10f);
            return root;
        });
        Host.Asset("Props/SM_Prop_Billboard_01", () =>
        {
            var root = Obj("SM_Prop_Billboard_01");
            Add<BilboardLight>(root);
            Add<Light>(Obj("Lights", root.transform));
            return root;
        });
        Host.Asset("FX/FX_Fire", () => Effect("FX_Fire"));
        Host.Asset("FX/FX_Fume", () => Effect("FX_Fume"));
        Borders();
    }

    public static GameObject Effect(string name)
    {
        var root = Obj(name);
        Add<ParticleSystem>(Obj("Particles", root.transform));
        return root;
    }

    /// <summary>
    /// A hazard's collider: Fatal hurts the player by damage, Dirt covers the camera.
    /// </summary>
    public static GameObject Hazard(GameObject go, float damage, bool dirt, bool trigger = true)
    {
        Add<BoxCollider>(go, "isTrigger", trigger);
        Add<CollisionDetector>(go, "damage", damage, "fadeTime", 1f,
            "typeCollision", dirt ? CollisionDetector.Type_Collision.Dirt : CollisionDetector.Type_Collision.Fatal);
        return go;
    }

    /// <summary>
    /// Something that drops on the player: a body with a collider that dirties the camera.
    /// </summary>
    static GameObject Dropping(string name)
    {
        return Host.MakeAsset(() =>
        {
            var go = Hazard(Obj(name), 0f, true, false);
            Add<Rigidbody>(go);
            Add<Trash>(go);
            return go;
        });
    }

    static GameObject Lightning(Transform parent, string name)
    {
        var go = Hazard(Obj(name, parent), 20f, false);
        Build.Set(go.GetComponent<BoxCollider>(), "size", new Vector3(0.5f, 3f, 1f));
        return go;
    }

    static void Borders()
    {
        var trash = new[] { Dropping("Flowerpot"), Dropping("Bucket") };
        Host.Asset("Borders/DropeObject", () => { var root = Obj("DropeObject"); Add<DropeObject>(root, "DropenObjects", trash, "time", 3f); return root; });
        Host.Asset("Borders/BalloonExplosion", () =>
        {
            var root = Obj("BalloonExplosion");
            Add<AudioSource>(root);
            Image("Timer", root.transform).enabled = false;
            Add<BalloonExplosion>(root, "explosionTime", 3f, "explosionDistance", 2.5f, "damage", 30f,
                "balloon", Obj("Balloon", root.transform), "explosion", Panel("Explosion", root.transform, false), "fire", Obj("Fire", root.transform));
            return root;
        });
        Host.Asset("Borders/Tube", () =>
        {
            var root = Obj("Tube", null, 0.3f, 0f, 0f);
            Add<AudioSource>(root, "clip", Named<AudioClip>("ClosePipeIdle"));
            Add<Tube>(root);
            var leak = Obj("Plumbing", root.transform);
            Add<BoxCollider>(leak, "isTrigger", true);
            Add<Plumbing>(leak, "waterFX", Obj("Water", leak.transform), "initialTime", 3f, "damage", 10f);
            return root;
        });
        Host.Asset("Borders/WindowBorder", () => { var root = Obj("WindowBorder"); Add<WindowBorder>(root, "borderNames", new[] { "Flowers", "Shutters" }); return root; });
        var dropping = Dropping("BirdDropping");
        Host.Asset("Borders/BirdsOnACable", () =>
        {
            var root = Obj("BirdsOnACable");
            for (int i = 0; i < 3; i++)
            {
                Add<Animator>(Obj("Bird" + i, root.transform, i * 0.4f, 0f, 0f));
            }
            Add<Birds>(root, "flyAwayDistance", 2f, "timeDef", 3f, "def", dropping);
            return root;
        });
        var cloudShape = Host.MakeAsset(() =>
        {
            var shape = Obj("CloudShape");
            Lightning(shape.transform, "LightningLeft").transform.localPosition = new Vector3(-0.5f, -1.5f, 0f);
            Lightning(shape.transform, "LightningRight").transform.localPosition = new Vector3(0.5f, -1.5f, 0f);
            return shape;
        });
        foreach (var name in new[] { "Cloud", "CloudStatic" })
        {
            Host.Asset("Borders/" + name, () =>
            {
                var root = Obj(name);
                Add<AudioSource>(root);
                Add<Cloud>(root, "staticCloud", name == "CloudStatic", "clouds", new[] { cloudShape }, "speed", 1f, "flashTime", 3f, "stayTime", 4f);
                return root;
            });
        }
        var bullet = Host.MakeAsset(() =>
        {
            var go = Obj("Bullet");
            Add<BoxCollider>(go, "isTrigger", true);
            Add<Bullet>(go, "speed", 2f, "damage", 10f);
            return go;
        });
        Host.Asset("Borders/MainUFO", () =>
        {
            var root = Obj("MainUFO");
            Add<Animator>(Obj("Saucer", root.transform));
            var gun = Obj("GunBone", root.transform, -0.3f, -0.2f, 0f);
            gun.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            Add<UfoController>(root, "speed", 1f, "hangTime", 1.5f, "bulletCount", 12f, "shootRound", 2f, "rateOfFire", 0.5f,
                "vertical", 0.5f, "bullet", bullet, "gunBone", gun);
            return root;
        });
        foreach (var name in new[] { "PowerLines", "PowerLinesBroken" })
        {
            Host.Asset("Borders/" + name, () =>
            {
                var root = Obj(name);
                Add<MeshRenderer>(root);
                Add<AudioSource>(root);
                Add<RotateCable>(root);
                Add<PowerCable>(root, "cableBlinkTime", 2f, "damage", 15f);
                Hazard(Obj("Wire", root.transform), 0f, false);
                return root;
            });
        }
        var egg = Dropping("Egg");
        Host.Asset("Borders/SeaGull", () => { var root = Obj("SeaGull"); Add<SeaGull>(root, "speed", 2f, "throwTime", 3f, "egg", egg); return root; });
        Host.Asset("Borders/Eagle", () =>
        {
            var root = Obj("Eagle");
            Add<Animator>(root);
            Add<AudioSource>(root);
            Add<BoxCollider>(root, "isTrigger", true);
            Add<AttackingEagle>(root, "atackTime", 2f, "atackDistance", 4f, "minAtackDistance", 0.5f, "damage", 20f);
            return root;
        });
    }

    static GameObject Character(string name)
    {
        var root = Obj(name);
        Add<Animator>(root);
        Add<WalkController>(root);
        Add<CapsuleCollider>(root, "center", new Vector3(0f, 0.9f, 0f), "radius", 0.3f, "height", 1.8f);
        Add<Rigidbody>(root, "isKinematic", true);
        Add<AudioSource>(root);
        Add<SkinnedMeshRenderer>(Obj("Model", root.transform));
        var armature = Obj("Armature", root.transform, 0f, 1f, 0f).transform;
        Obj("LeftHand", armature, -0.4f, 0f, 0f);
        Obj("RightHand", armature, 0.4f, 0f, 0f);
        var ragdoll = Obj("Ragdoll", root.transform);
        ragdoll.tag = "Ragdoll";
        Add<Animator>(ragdoll);
        Add<SkinnedMeshRenderer>(Obj("RagdollModel", ragdoll.transform));
        return root;
    }

    static GameObject Cradle(string name)
    {
        var root = Obj(name);
        Add<MeshRenderer>(root);
        Add<CradlePropellers>(root, "speed", 360f, "propellers", new[] { Obj("PropellerLeft", root.transform), Obj("PropellerRight", root.transform) });
        Add<ParticleSystem>(Obj("JetLeft", root.transform, -0.5f, -0.2f, 0f));
        Add<ParticleSystem>(Obj("JetRight", root.transform, 0.5f, -0.2f, 0f));
        Add<CradleParicleSystem>(root, "multiplayer", 3f);
        return root;
    }
}
