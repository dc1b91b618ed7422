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
