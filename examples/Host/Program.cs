// The start. Does the host's part of running the plug-in, as the host game and BepInEx would:
// sets up the game's content and services, loads the plug-in from its assembly, advances frames
// until it has loaded, loads the sandbox scene, spawns two of its units on opposite teams, lets
// them take hits and prints what the plug-in did.
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using DirectEmbedNest.Libraries;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static readonly string[] UnitNames = { "Ancient Warrior", "Ancient Archer", "Stone Man", "Semi-Undead Blacksmith", "Half-Undead Warrior", "Warlord Necromancer", "Warlord Commander", "Black Swordsman" };
    static bool loaded;

    public static void Main()
    {
        SetUpContent();
        SetUpServices();
        StartPlugin();
        if (!RunUntilLoaded(100)) throw new Exception("The plug-in did not finish loading.");
        SceneManager.LoadScene("05_Sandbox_Medieval_VC");

        var faction = Resources.FindObjectsOfTypeAll<Faction>().Single(f => f.name == "Immortal Warlords");
        Console.WriteLine($"Faction {faction.name}: {string.Join(", ", faction.Units.Select(u => u.name))}");
        foreach (var name in UnitNames)
        {
            var blueprint = DENLib.GetBlueprint(name);
            Console.WriteLine($"{name}: health {blueprint.health}, right {Name(blueprint.RightWeapon)}, left {Name(blueprint.LeftWeapon)}, base {Name(blueprint.UnitBase)}");
        }
        foreach (var added in Resources.FindObjectsOfTypeAll<MonoBehaviour>().Where(b => b.GetType().Namespace == "MiddleEarthRingCustomScripts"))
            Console.WriteLine($"Hook added {added.GetType().Name} to {added.name}");
        Console.WriteLine($"GutsSecretProp in the scene: {Object.FindObjectsOfType<GameObject>().Any(g => g.name == "GutsSecretProp(Clone)")}");

        var stoneMan = DENLib.GetBlueprint("Stone Man").Spawn(new Vector3(-3f, 1f, 0f), Quaternion.identity, Team.Red).GetComponent<Unit>();
        var swordsman = DENLib.GetBlueprint("Black Swordsman").Spawn(new Vector3(3f, 1f, 0f), Quaternion.identity, Team.Blue).GetComponent<Unit>();
        stoneMan.data.targetData = swordsman.data;
        swordsman.data.targetData = stoneMan.data;
        Frames.Advance(30);
        foreach (var (unit, damage) in new[] { (stoneMan, 150f), (stoneMan, 250f), (swordsman, 100f) })
        {
            var before = unit.data.health;
            unit.data.healthHandler.TakeDamage(damage, Vector3.zero);
            Console.WriteLine($"{unit.name} hit for {damage}: health {before} -> {unit.data.health}");
            Frames.Advance(10);
        }
    }

    static string Name(Object o) => o ? o.name : "none";

    /// <summary>What the game holds before mods load: the assets that the plug-in fetches by DatabaseID.</summary>
    public static void SetUpContent()
    {
        var db = ContentDatabase.Instance().LandfallContentDatabase;
        var secret = ScriptableObject.CreateInstance<Faction>();
        secret.name = secret.Entity.Name = "Secret";
        db.Add(new DatabaseID(-1, 1128865892), secret);
        foreach (var id in new[] { 1984501607, 2087946668, 2119110528, 2131605798 })
        {
            var move = new GameObject("Game move " + id);
            move.AddComponent<SpecialAbility>();
            db.Add(new DatabaseID(-1, id), move);
        }
        var unit = ScriptableObject.CreateInstance<UnitBlueprint>();
        unit.name = unit.Entity.Name = "Game Unit";
        db.Add(new DatabaseID(-1, 952332855), unit);
    }

    /// <summary>The game's ServiceLocator, kept across scene loads, with its sound, particle and save-loader services.</summary>
    public static void SetUpServices()
    {
        var services = new GameObject("ServiceLocator");
        services.AddComponent<ServiceLocator>();
        services.AddComponent<SoundPlayer>();
        services.AddComponent<ParticlePlayer>();
        services.AddComponent<SaveLoader>();
        Object.DontDestroyOnLoad(services);
    }

    /// <summary>As BepInEx does: the plug-in type of the assembly goes on a new object that scene loads keep.</summary>
    public static BaseUnityPlugin StartPlugin()
    {
        Application.logMessageReceived += (message, stackTrace, type) => loaded |= message == "Successfully loaded MiddleEarthRing!";
        var type = Assembly.Load("MiddleEarthRing").GetTypes().Single(t => t.IsSubclassOf(typeof(BaseUnityPlugin)) && t.GetCustomAttribute<BepInPlugin>() != null);
        var manager = new GameObject("BepInEx_Manager");
        Object.DontDestroyOnLoad(manager);
        return (BaseUnityPlugin)manager.AddComponent(type);
    }

    public static bool RunUntilLoaded(int maxFrames)
    {
        for (int i = 0; i < maxFrames && !loaded; i++) Frames.Advance();
        return loaded;
    }
}
