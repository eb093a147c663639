// Starts the plug-in once, as the example host does, and spawns its units for the tests.
using System.Linq;
using DirectEmbedNest.Libraries;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Plugin
{
    public static bool SweptBeforeServices, Loaded;

    static Plugin()
    {
        Program.SetUpContent();
        Program.StartPlugin();
        Frames.Advance(5);
        SweptBeforeServices = (bool)DENLib.GetObject("SimpleHeavyAxe").GetComponent<MiddleEarthRingCustomScripts.WeaponUnstuckBehaviour>();
        Program.SetUpServices();
        Loaded = Program.RunUntilLoaded(100);
    }

    /// <summary>Starts the plug-in if it hasn't yet and clears what earlier tests left in the scene.</summary>
    public static void Ready() => SceneManager.LoadScene("Test");

    /// <summary>Spawns the unit and by default lets it live past the 0.3 s that TakeDamagePatch waits for.</summary>
    public static Unit Spawn(string name, Team team, float x = 0f, int frames = 16)
    {
        var unit = DENLib.GetBlueprint(name).Spawn(new Vector3(x, 1f, 0f), Quaternion.identity, team).GetComponent<Unit>();
        Frames.Advance(frames);
        return unit;
    }

    public static SoundPlayer Sounds => ServiceLocator.GetService<SoundPlayer>();
    public static ParticlePlayer Particles => ServiceLocator.GetService<ParticlePlayer>();
    public static T Child<T>(Unit unit, string name) where T : Component =>
        unit.GetComponentsInChildren<T>().First(c => c.name.StartsWith(name));
}
