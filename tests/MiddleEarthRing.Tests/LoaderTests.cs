// The plug-in's start and the hooks that Loader joins: Init, the scene hook, SetBlueprint and the sweep.
using System.Linq;
using DirectEmbedNest.Libraries;
using HarmonyLib;
using Landfall.TABS;
using MiddleEarthRing;
using MiddleEarthRingCustomScripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds a fresh instance, so Plugin.Ready reloads the "Test" scene before every test.
/// Plugin's static constructor starts the plug-in once, so all tests share the content it loaded
/// and must not depend on running order.
/// </summary>
public class LoaderTests
{
    public LoaderTests() => Plugin.Ready();

    [Fact]
    public void StartPatchesLoadsBundleRegistersContentAndSweepsOnceServicesExist()
    {
        // Loaded holds what Program.RunUntilLoaded(100) returned in Plugin's static constructor,
        // after services were set up.
        Assert.True(Plugin.Loaded);
        // Owners lists the Harmony ids that patched a method, so both hooked game methods must
        // carry this plug-in's id.
        Assert.Contains("MiddleEarthRing", Harmony.GetPatchInfo(AccessTools.Method(typeof(HealthHandler), "TakeDamage")).Owners);
        Assert.Contains("MiddleEarthRing", Harmony.GetPatchInfo(AccessTools.Method(typeof(TeamHolder), "AddTeamHolder")).Owners);
        Assert.NotNull(Uti.bundle);
        // Single throws when the faction is absent or registered twice, so a duplicate
        // registration also fails here.
        var faction = Resources.FindObjectsOfTypeAll<Faction>().Single(f => f.name == "Immortal Warlords");
        // Both sides are sorted, so order is ignored, but the faction must hold exactly the listed
        // units minus Black Swordsman, which goes to the secret faction checked further down.
        Assert.Equal(Program.UnitNames.Except(new[] { "Black Swordsman" }).OrderBy(n => n), faction.Units.Select(u => u.name).OrderBy(n => n));
        // Unlike the faction check, this covers every name, Black Swordsman included.
        Assert.All(Program.UnitNames, name => Assert.NotNull(DENLib.GetBlueprint(name)));
        Assert.NotNull(DENLib.GetObject("Move_GolemCarve"));
        // SweptBeforeServices was read after five frames but before Program.SetUpServices ran.
        // False means the sweep had not yet added the unstuck behaviour, while the next line shows
        // it did so once services existed.
        Assert.False(Plugin.SweptBeforeServices);
        Assert.NotNull(DENLib.GetObject("SimpleHeavyAxe").GetComponent<WeaponUnstuckBehaviour>());
    }

    [Fact]
    public void OnlyTheSandboxSceneSpawnsTheSecretProp()
    {
        // Instantiated copies get "(Clone)" appended, so only spawned props are counted, not the
        // prefab.
        int Props() => Object.FindObjectsOfType<GameObject>().Count(g => g.name == "GutsSecretProp(Clone)");
        // Loading another scene must give no prop, while the sandbox scene gives exactly one.
        SceneManager.LoadScene("01_Other");
        Assert.Equal(0, Props());
        SceneManager.LoadScene("05_Sandbox_Medieval_VC");
        Assert.Equal(1, Props());
    }

    [Fact]
    public void SetBlueprintFillsTheModsUnitsByNameAndLeavesOthers()
    {
        var stoneMan = DENLib.GetBlueprint("Stone Man");
        Assert.Equal(400f, stoneMan.health);
        Assert.Same(DENLib.GetObject("SimpleHeavyAxe"), stoneMan.RightWeapon);
        Assert.Same(DENLib.GetObject("StoneMan_UnitBase"), stoneMan.UnitBase);
        // The sequence comparison checks the prop names and their order.
        Assert.Equal(new[] { "StoneManArmGuard", "StoneManCalfArmor", "StoneManHemming", "StoneManLeash", "StoneManPant" }, stoneMan.m_props.Select(p => p.name));
        Assert.Equal(new[] { DENLib.GetObject("Move_HardRockPassive") }, stoneMan.objectsToSpawnAsChildren);

        var swordsman = DENLib.GetBlueprint("Black Swordsman");
        Assert.Equal("SECRET_GUTSBERSERK", swordsman.Entity.UnlockKey);
        // The secret faction is looked up by its DatabaseID in the game's own content database.
        var secret = ContentDatabase.Instance().LandfallContentDatabase.GetFaction(new DatabaseID(-1, 1128865892));
        Assert.Contains(swordsman, secret.Units);
        // m_isSecret and m_lockSecrets are read through Traverse because they are not public.
        Assert.True((bool)Traverse.Create(secret).Field("m_isSecret").GetValue());
        Assert.True((bool)Traverse.Create(secret).Field("m_lockSecrets").GetValue());

        // A game unit outside the mod keeps its own values: health 100 and no UnitBase.
        var gameUnit = ContentDatabase.Instance().LandfallContentDatabase.GetUnitBlueprint(new DatabaseID(-1, 952332855));
        Assert.Equal(100f, gameUnit.health);
        Assert.Null(gameUnit.UnitBase);
    }

    [Fact]
    public void SweepHooksSetUpWeaponsExplosionsMovesUnitsAndEffects()
    {
        var soulsfire = DENLib.GetObject("Eff_SoulsfireChange");
        var warhammer = DENLib.GetObject("UndeadWarhammer");
        // Assert.Same requires the very same component instance, so the weapon's hit effect and
        // the explosion's effect below share one DamageOverTimeEffect.
        Assert.Same(soulsfire.GetComponent<DamageOverTimeEffect>(), warhammer.GetComponent<MeleeWeaponAddEffect>().EffectPrefab);
        Assert.Same(DENLib.GetObject("Exp_UndeadWarhammer"), warhammer.GetComponent<SpawnObject>().objectToSpawn);
        Assert.NotNull(warhammer.GetComponent<WeaponUnstuckBehaviour>());
        Assert.Same(soulsfire.GetComponent<DamageOverTimeEffect>(), DENLib.GetObject("Exp_UndeadWarhammer").GetComponent<AddObjectEffect>().EffectPrefab);

        // The carve move spawns Stone Men, so it needs the blueprint registered under that name.
        Assert.Same(DENLib.GetBlueprint("Stone Man"), DENLib.GetObject("Move_GolemCarve").GetComponentInChildren<UnitSpawner>().unitBlueprint);
        Assert.Equal("HardBodyIndicationObject", DENLib.GetObject("Move_HardRockPassive").GetComponent<HardRockPassiveMovement>().indicationObject.name);
        Assert.Equal("HardenedBodyIndicationObject", DENLib.GetObject("Move_HardenedBodyPassive").GetComponent<HardenedBodyPassiveMovement>().indicationObject.name);

        var stoneBase = DENLib.GetObject("StoneMan_UnitBase");
        Assert.Equal("Effects/TombStonePush", stoneBase.GetComponent<StoneManBehaviour>().soundEffect);
        Assert.False(stoneBase.GetComponent<RigidbodyHolder>().randomizeRigidbodySizes);
        Assert.Equal("UnitMesh", stoneBase.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.tag);
        Assert.Equal("AncientSkullVFX", DENLib.GetObject("AncientArcherBase").GetComponent<AncientArcherDeathEventBehaviour>().skull.name);
        Assert.False(DENLib.GetObject("Humanoid_Buff").GetComponent<EyeSpawner>().randomizeEyes);

        // PatchTests relies on this link to flip the spawner's team when the effect lands on a
        // unit.
        Assert.Same(soulsfire.GetComponent<UnitSpawner>(), soulsfire.GetComponent<SetTeamInstantBehaviour>().unitSpawner);
        Assert.NotNull(soulsfire.GetComponent<DeathEventActiveCheckerBehaviour>());
    }
}
