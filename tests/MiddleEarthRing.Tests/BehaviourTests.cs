// The custom behaviours as they run in frames on the plug-in's own units.
using System.Linq;
using DirectEmbedNest.Libraries;
using Landfall.TABS;
using MiddleEarthRingCustomScripts;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact spawns a unit through Plugin, runs frames and then checks what the plug-in's custom
/// behaviours did to transforms, health, sounds, particles or spawners. Frames.Advance is what lets
/// Start and Update-driven behaviours act, so the number of frames before each assertion matters.
/// Several facts rely on values seen elsewhere, such as Stone Man's 400 health, Black Swordsman's
/// 3000 and the spawn height of 1.
/// </summary>
public class BehaviourTests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so each one starts from a freshly loaded scene
    /// rather than the last fact's units.
    /// </summary>
    public BehaviourTests() => Plugin.Ready();

    /// <summary>
    /// Reads the private tactic field of the first BattlefieldAIBehaviour below the unit; ToString
    /// turns the value into a name such as "Retreat" so facts can compare it with a string.
    /// </summary>
    static object Tactic(Unit unit) => typeof(BattlefieldAIBehaviour).GetField("tactic", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
        .GetValue(unit.GetComponentInChildren<BattlefieldAIBehaviour>()).ToString();

    [Fact]
    public void KeepTorsoOffGroundLiftsALowTorsoOnlyBelowMinRange()
    {
        var unit = Plugin.Spawn("Stone Man", Team.Red);
        var torso = unit.data.mainRig.transform;
        // Plugin.Spawn places units at height 1, and the torso is still there after the 16 spawn
        // frames, so the behaviour leaves a torso at that height alone.
        Assert.Equal(1f, torso.position.y, 3);
        // Dropping the torso to 0.5 puts it low enough that six frames later it has been raised to
        // 0.7, not all the way back to 1.
        torso.position = new Vector3(0f, 0.5f, 0f);
        Frames.Advance(6);
        Assert.Equal(0.7f, torso.position.y, 3);
    }

    [Fact]
    public void StabilizeTurnsATiltedMainRigBackUp()
    {
        var unit = Plugin.Spawn("Stone Man", Team.Red);
        unit.data.mainRig.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        // Clearing the spin first means the value read after one frame comes only from that
        // frame's torque.
        unit.data.mainRig.angularVelocity = Vector3.zero;
        Frames.Advance();
        // The Rigidbody here turns a Force-mode torque into velocity as torque divided by mass
        // times fixedDeltaTime, so this expects -1500 per unit mass about z, the direction that
        // rolls a body tipped +90° about z back up.
        Assert.Equal(-1500f * Time.fixedDeltaTime, unit.data.mainRig.angularVelocity.z, 2);
    }

    [Fact]
    public void WeaponUnstuckMovesAWeaponBehindTheTorsoToItsFront()
    {
        var unit = Plugin.Spawn("Stone Man", Team.Red);
        var axe = unit.data.weaponHandler.rightWeapon.transform;
        var torso = unit.data.mainRig.transform;
        // One unit straight behind the torso; after six frames the weapon must sit half a unit in
        // front of it along forward.
        axe.position = torso.position - torso.forward;
        Frames.Advance(6);
        Assert.Equal(0.5f, Vector3.Dot(axe.position - torso.position, torso.forward), 3);
    }

    [Fact]
    public void SoulsfireOnDeathFiresEachDeathEventOnce()
    {
        var unit = Plugin.Spawn("Ancient Warrior", Team.Red);
        // The soulsfire effect carries a DeathEventActiveCheckerBehaviour, as LoaderTests shows,
        // so instantiating it under the unit brings that checker along.
        Object.Instantiate(DENLib.GetObject("Eff_SoulsfireChange"), unit.transform);
        var fired = 0;
        new GameObject("Event").AddComponent<DeathEvent>().transform.parent = unit.transform;
        unit.GetComponentInChildren<DeathEvent>().dieEvent.AddListener(() => fired++);
        // One frame first so the new components start before the unit dies.
        Frames.Advance();
        unit.data.healthHandler.TakeDamage(1000f, Vector3.zero);
        Frames.Advance(3);
        Assert.Equal(1, fired);
        // The checker must be gone after the death, not just silent, and the listener must have
        // been called once over the three frames.
        Assert.Null(unit.GetComponentInChildren<DeathEventActiveCheckerBehaviour>());
    }

    [Fact]
    public void AncientArcherDiesIntoSkullAndBones()
    {
        var unit = Plugin.Spawn("Ancient Archer", Team.Red);
        // Counted before death, because the archer is destroyed and its rigs are gone afterwards.
        var rigs = unit.data.allRigs.AllRigs.Length;
        unit.data.healthHandler.TakeDamage(1000f, Vector3.zero);
        Frames.Advance();
        var objects = Object.FindObjectsOfType<GameObject>();
        Assert.Equal(1, objects.Count(g => g.name == "AncientSkullVFX(Clone)"));
        Assert.Equal(rigs, objects.Count(g => g.name == "AncientBonesVFX(Clone)"));
        Assert.Equal("Footsteps/Skeleton", Plugin.Sounds.played.Last());
        // Unity objects convert to false once destroyed, so this checks the dead archer was
        // removed.
        Assert.False(unit);
    }

    [Fact]
    public void StoneManSinksFreezesAndFreesItsJointsOnDeath()
    {
        var unit = Plugin.Spawn("Stone Man", Team.Red);
        // Taken as a baseline so only the particles played by this death are counted.
        var particles = Plugin.Particles.played.Count;
        unit.data.healthHandler.TakeDamage(1000f, Vector3.zero);
        // These checks run with no frame in between, so sinking, the kinematic rigs, one particle
        // per Rigidbody and the sound all happen inside the lethal TakeDamage call.
        Assert.True(unit.GetComponent<SinkOnDeath>().sinking);
        Assert.All(unit.data.allRigs.AllRigs, rig => Assert.True(rig.isKinematic));
        Assert.Equal(unit.GetComponentsInChildren<Rigidbody>().Length, Plugin.Particles.played.Count - particles);
        Assert.Equal("Effects/TombStonePush", Plugin.Sounds.played.Last());
        Frames.Advance();
        // The joints are freed only after a frame has passed, unlike the rest of the death
        // handling.
        Assert.All(unit.GetComponentsInChildren<ConfigurableJoint>(), joint => Assert.Equal(ConfigurableJointMotion.Free, joint.angularYMotion));
    }

    [Fact]
    public void SpawnerMovesGetTheirBlueprints()
    {
        var necromancer = Plugin.Spawn("Warlord Necromancer", Team.Red);
        // This blueprint belongs to the base game: LoaderTests shows it keeps its 100 health and
        // has no UnitBase.
        var gameUnit = ContentDatabase.Instance().LandfallContentDatabase.GetUnitBlueprint(new DatabaseID(-1, 952332855));
        Assert.Same(gameUnit, necromancer.data.weaponHandler.rightWeapon.GetComponentInChildren<UnitSpawner>().unitBlueprint);

        var commander = Plugin.Spawn("Warlord Commander", Team.Red, 5f);
        var spawner = Plugin.Child<RandomUnitBlueprintSpawner>(commander, "Move_SummonReinforcement").GetComponentInChildren<UnitSpawner>();
        var reinforcements = new[] { DENLib.GetBlueprint("Semi-Undead Blacksmith"), DENLib.GetBlueprint("Half-Undead Warrior") };
        // The summon spawner holds one of two mod blueprints.
        Assert.Contains(spawner.unitBlueprint, reinforcements);
        // Overwriting it with the game unit and then spawning shows that spawning picks one of the
        // two blueprints again.
        spawner.unitBlueprint = gameUnit;
        spawner.Spawn().transform.position = new Vector3(50f, 0f, 0f);
        Assert.Contains(spawner.unitBlueprint, reinforcements);
    }

    [Fact]
    public void StrugglerBuffsOnlyAfterItsCooldown()
    {
        var unit = Plugin.Spawn("Black Swordsman", Team.Red);
        var struggler = unit.GetComponentInChildren<StrugglerPassiveMovementBehaviour>();
        var went = 0;
        unit.GetComponentInChildren<DelayEvent>().delayedEvent.AddListener(() => went++);
        // CanDo is not only a query: the call that returns true also applies the triple attack
        // speed and invokes the delayed event, and it starts the cooldown so the next call is
        // false.
        Assert.True(struggler.CanDo());
        Assert.Equal(3f, unit.attackSpeedMultiplier);
        Assert.Equal(1, went);
        Assert.False(struggler.CanDo());
        // Six frames is enough for that cooldown to run out.
        Frames.Advance(6);
        Assert.True(struggler.CanDo());
    }

    [Fact]
    public void BattlefieldAIRetreatsWhenHurtAndOutmatchedAndKitesWhenRanged()
    {
        var hurt = Plugin.Spawn("Black Swordsman", Team.Red);
        var enemy = Plugin.Spawn("Black Swordsman", Team.Blue, 4f);
        hurt.data.targetData = enemy.data;
        // Only the health value is lowered; the enemy at x = 4 is kept as the target so the AI
        // judges it against a healthy opponent.
        hurt.data.health = 0.2f * hurt.data.maxHealth;
        Frames.Advance(20);
        Assert.Equal("Retreat", Tactic(hurt));

        // frames: 0 skips the spawn frames, so the weapon is replaced with the UndeadBook before
        // the unit has been stepped even once.
        var archer = Plugin.Spawn("Black Swordsman", Team.Red, -4f, frames: 0);
        archer.data.weaponHandler.rightWeapon = Object.Instantiate(DENLib.GetObject("UndeadBook"), archer.transform).GetComponent<Weapon>();
        archer.data.targetData = enemy.data;
        Frames.Advance(20);
        Assert.Equal("Kite", Tactic(archer));
    }

    [Fact]
    public void DamageCollisionHitsOnlyEnemiesOncePerCooldown()
    {
        var attacker = Plugin.Spawn("Stone Man", Team.Red);
        var ally = Plugin.Spawn("Stone Man", Team.Red, 3f);
        var enemy = Plugin.Spawn("Black Swordsman", Team.Blue, -3f);
        var fist = new GameObject("Fist");
        fist.transform.parent = attacker.transform;
        fist.AddComponent<DamageCollision>();
        Frames.Advance(6);
        // Sends the message straight to the fist as if the hit unit's main rig had touched it.
        void Hit(Unit unit) => fist.SendMessage("OnCollisionEnter", new Collision { gameObject = unit.data.mainRig.gameObject });

        Hit(ally);
        // Same team as the attacker, so the Stone Man keeps its full 400.
        Assert.Equal(400f, ally.data.health);
        enemy.GetComponentInChildren<StrugglerPassiveMovementBehaviour>().counter = 0f;
        Hit(enemy);
        // Only a range is checked, since the enemy's struggler counter was set to 0 just before
        // the hit.
        Assert.InRange(3000f - enemy.data.health, 1000f, 2000f);
        Assert.Equal("Effects/DarkPeasantHandThrowImpact", Plugin.Sounds.played.Last());
        // The last particles played, one for each of the enemy's rigs, all use effect 1.
        Assert.Equal(enemy.data.allRigs.AllRigs.Length, Plugin.Particles.played.TakeLast(enemy.data.allRigs.AllRigs.Length).Count(p => p.effect == 1));
        var health = enemy.data.health;
        Hit(enemy);
        // An immediate second hit falls inside the cooldown and changes nothing.
        Assert.Equal(health, enemy.data.health);
    }

    [Fact]
    public void PrefabScriptsSetTransformAndClothAtStart()
    {
        var unit = Plugin.Spawn("Stone Man", Team.Red);
        var part = new GameObject("Cape");
        part.transform.parent = unit.transform;
        var rotation = part.AddComponent<ChangeLRotationXYZ>();
        rotation.yscale = 90f;
        var position = part.AddComponent<ChangePositionVector>();
        position.xscale = 2f;
        part.AddComponent<Cloth>();
        part.AddComponent<ClothApplyUnitCollider>();
        // One frame lets all three scripts run their Start before the transform and cloth are
        // read.
        Frames.Advance();
        Assert.Equal(Quaternion.Euler(0f, 90f, 0f), part.transform.localRotation);
        Assert.Equal(new Vector3(2f, 0f, 0f), part.transform.localPosition);
        // The cloth gets every CapsuleCollider on the whole unit, not only those under the cape.
        Assert.Equal(unit.GetComponentsInChildren<CapsuleCollider>(), part.GetComponent<Cloth>().capsuleColliders);
    }
}
