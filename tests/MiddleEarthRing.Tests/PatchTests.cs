// The Harmony patches on HealthHandler.TakeDamage and TeamHolder.AddTeamHolder, through the game's own calls.
using DirectEmbedNest.Libraries;
using Landfall.TABS;
using MiddleEarthRingCustomScripts;
using UnityEngine;
using Xunit;

public class PatchTests
{
    public PatchTests() => Plugin.Ready();

    [Fact]
    public void HardRockZeroesHitsUnder200OnceTheUnitHasLived()
    {
        // With zero frames the unit has not lived past the 0.3 s wait, so a 199 hit applies in
        // full: 400 − 199 = 201.
        var young = Plugin.Spawn("Stone Man", Team.Red, frames: 0);
        young.data.healthHandler.TakeDamage(199f, Vector3.zero);
        Assert.Equal(201f, young.data.health);

        // x = 3 keeps it apart from the first unit. After the default 16 frames, a 199 hit is
        // zeroed, health stays 400, and the tombstone push sound is the last one played.
        var unit = Plugin.Spawn("Stone Man", Team.Red, 3f);
        unit.data.healthHandler.TakeDamage(199f, Vector3.zero);
        Assert.Equal(400f, unit.data.health);
        Assert.Equal("Effects/TombStonePush", Plugin.Sounds.played[^1]);
        // 200 is not under 200, so it lands in full: 400 → 200.
        unit.data.healthHandler.TakeDamage(200f, Vector3.zero);
        Assert.Equal(200f, unit.data.health);
    }

    [Fact]
    public void HardenedBodyNegatesAHitWhenTheRollFallsWithinItsChance()
    {
        var unit = Plugin.Spawn("Warlord Commander", Team.Red);
        var hardened = unit.GetComponentInChildren<HardenedBodyPassiveMovement>();
        // A chance of 1 negates the hit, so health stays at 1500. A chance of −1 never does, so
        // the next hit takes it to 1000.
        hardened.percentageChance = 1f;
        unit.data.healthHandler.TakeDamage(500f, Vector3.zero);
        Assert.Equal(1500f, unit.data.health);
        hardened.percentageChance = -1f;
        unit.data.healthHandler.TakeDamage(500f, Vector3.zero);
        Assert.Equal(1000f, unit.data.health);
    }

    [Fact]
    public void StrugglerHalvesAHitOnlyWhenItCanDo()
    {
        var unit = Plugin.Spawn("Black Swordsman", Team.Red);
        // Starting from 3000, the first 100 hit is halved to 50, giving 2950. The second one lands
        // in full, giving 2850.
        unit.data.healthHandler.TakeDamage(100f, Vector3.zero);
        Assert.Equal(2950f, unit.data.health);
        unit.data.healthHandler.TakeDamage(100f, Vector3.zero);
        Assert.Equal(2850f, unit.data.health);
    }

    [Fact]
    public void SoulsfireEffectTurnsItsTeamHolderAndSpawnerAgainstTheUnitOtherEffectsDoNot()
    {
        var unit = Plugin.Spawn("Ancient Warrior", Team.Red);
        var explosion = Object.Instantiate(DENLib.GetObject("Exp_UndeadWarhammer"));
        // The explosion adds the soulsfire effect to the Red unit. One frame later, its TeamHolder
        // and spawner are on Blue.
        explosion.GetComponent<AddObjectEffect>().DoEffect(unit.data.mainRig.gameObject);
        Frames.Advance();
        var soulsfire = unit.GetComponentInChildren<SetTeamInstantBehaviour>();
        Assert.Equal(Team.Blue, soulsfire.GetComponent<TeamHolder>().team);
        Assert.Equal(Team.Blue, soulsfire.unitSpawner.team);
        Assert.Same(soulsfire.GetComponent<UnitSpawner>(), soulsfire.unitSpawner);

        // Exp_HellfireAppraisal gets an AddObjectEffect carrying a different effect, Fiery Embers,
        // which must keep the unit's Red team.
        var embers = Object.Instantiate(DENLib.GetObject("Exp_HellfireAppraisal")).AddComponent<AddObjectEffect>();
        embers.EffectPrefab = DENLib.GetObject("Eff_FieryEmbers").GetComponent<DamageOverTimeEffect>();
        embers.DoEffect(unit.data.mainRig.gameObject);
        // Child matches by name prefix because instance names carry a "(Clone)" suffix.
        Assert.Equal(Team.Red, Plugin.Child<TeamHolder>(unit, "Eff_FieryEmbers").team);
    }
}
