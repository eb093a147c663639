using Landfall.TABS;
using Landfall.TABS.AI.Systems;
using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    /// <summary>
    /// Battlefield intelligence for a unit.
    ///
    /// It SENSES the battlefield around the unit - its own team's numbers and power,
    /// the enemy's numbers and power, and where each side's centre is - and chooses
    /// a tactic from that.
    ///
    /// The game's own target acquisition, attacking, and movement run untouched
    /// underneath. The brain only:
    ///   - decides a tactic each scan from the fight's shape (charge, flank, skirmish,
    ///     kite, regroup, or retreat),
    ///   - tilts the parent's walking with a weighted influence rather than an on/off
    ///     switch, and
    ///   - fires a brief dodge away from an incoming blow.
    /// </summary>
    public class BattlefieldAIBehaviour : MonoBehaviour
    {
        // ---------------------------------------------------------------------
        // Inspector tunables
        // ---------------------------------------------------------------------
        [Header("Sensing")]
        public float senseRadius = 14f;          // how far it reads the battlefield
        /// <summary>
        /// Also the window the first scan is randomly offset within, so brains spawned on the same
        /// frame do not all scan together.
        /// </summary>
        public float scanInterval = 0.25f;       // how often it re-reads (seconds)
        public float separationRadius = 1.6f;    // allies closer than this are
                                                  // steered away from

        [Header("Decisions")]
        [Range(0f, 1f)]
        public float retreatHealth = 0.30f;        // below this health fraction a unit may retreat
        /// <summary>
        /// Compared against friend cost over enemy cost. For example, 300 against 600 gives 0.5,
        /// which is below 0.6.
        /// </summary>
        public float regroupPowerRatio = 0.6f;     // below this power ratio scattered units regroup
        public float overwhelmPowerRatio = 1.5f;   // at or above this power ratio, everyone presses
        public float engageDistance = 4f;          // inside this, flanking turns into skirmishing
        public float retreatCooldown = 6f;         // seconds before a unit will retreat again

        [Header("Movement")]
        public float steerStrength = 1.1f;       // how hard the brain shoves the body
                                                  // toward its chosen direction
        public float steerLerp = 6f;             // how fast it eases in (a gradient, not snaps)
        public float dodgeStrength = 3f;         // sidestep force
        public float dodgeDuration = 0.22f;      // how long a dodge lasts
        public float dodgeCooldown = 2.5f;       // cooldown between dodges
        public float incomingSpeed = 3f;         // enemy must be closing at least this fast

        // ---------------------------------------------------------------------
        private Unit unit;
        private DataHandler data;
        private TeamSystem teamSystem;

        /// <summary>
        /// Captured once in Start. Every multiplier write scales from it, and Cleanup writes it
        /// back.
        /// </summary>
        private float originalWalkSpeed = 1f;
        private MovementHandler movementHandler;
        private float referenceForce = 10f;

        // Continuous weighted influence. 1.0 = the parent walks by its own AI;
        // 0.0 = the parent does not walk on its own and the brain steers instead.
        // It is a WEIGHT, never a switch - that is what makes it a curve.
        private float aiWeight = 1.0f;
        /// <summary>
        /// RunTactic resets this to 1 every frame, and a tactic lowers it to 0 only while it is
        /// steering.
        /// </summary>
        private float targetWeight = 1.0f;

        private Vector3 steer = Vector3.zero;     // smoothed steering output
        private Vector3 desired = Vector3.zero;   // what the current tactic wants this frame

        // --- tactic state ---
        private enum Tactic { Charge, Flank, Skirmish, Kite, Regroup, Retreat }
        private Tactic tactic = Tactic.Charge;
        /// <summary>
        /// A lost target still forces Charge through an active lock.
        /// </summary>
        private float lockTimer = 0f;             // tactics are held briefly so the unit
                                                   // does not flip-flop every scan
        private float scanTimer = 0f;

        // Set when a retreat ends, so a unit does not fall straight back into retreating.
        private float retreatCooldownTimer = 0f;

        // skirmish phasing
        private float phaseTimer = 0f;
        private bool lunging = true;
        private float strafeSign = 1f;            // orbit direction; re-rolled on every
                                                   // tactic change so units do not all
                                                   // curve the same way and pile up

        // dodge
        private float dodgeTimer = 0f;
        private float dodgeCooldownTimer = 0f;
        private Vector3 dodgeDir = Vector3.zero;

        // scan results
        private float friendPower = 0f;
        private float enemyPower = 0f;
        private int friendCount = 0;
        private int enemyCount = 0;
        private int enemyRanged = 0;
        private Vector3 friendCentroid = Vector3.zero;
        private Vector3 enemyCentroid = Vector3.zero;
        private Vector3 separation = Vector3.zero;
        private bool selfRanged = false;

        // Unit costs are cached per unit instance, so each is computed only once.
        private readonly Dictionary<int, float> costCache = new Dictionary<int, float>();

        // ---------------------------------------------------------------------
        void Start()
        {
            // A missing Unit or MovementHandler ends in an exception here. The catch logs it and
            // disables the component, so Update never runs half-initialised.
            try
            {
                teamSystem = World.Active.GetOrCreateManager<TeamSystem>();
                unit = transform.root.GetComponentInChildren<Unit>();
                data = unit.data;
                movementHandler = unit.GetComponentInChildren<MovementHandler>();
                // Read before this component writes the multiplier, so it holds the parent's own
                // value, including upgrades.
                originalWalkSpeed = movementHandler.multiplier;

                data.healthHandler.deathEvent.AddListener(OnDeath);
                data.healthHandler.AssignDamageAction(OnDamaged);

                // Reference force for steering, taken from the unit's own strongest move.
                referenceForce = 0f;
                MovementHandlerData mhd = movementHandler.movementData;
                if (mhd != null && mhd.moves != null)
                {
                    for (int i = 0; i < mhd.moves.Length; i++)
                        if (mhd.moves[i] != null && mhd.moves[i].force > referenceForce)
                            referenceForce = mhd.moves[i].force;
                }
                // If no move has a positive force, 10 is used so steering is not scaled to
                // nothing.
                if (referenceForce <= 0.01f) referenceForce = 10f;

                selfRanged = IsRanged(unit);
                strafeSign = Random.value < 0.5f ? -1f : 1f;
                scanTimer = Random.Range(0f, scanInterval);
            }
            catch (System.Exception e)
            {
                MiddleEarthRing.Loader.LogError(e.ToString());
                enabled = false;
            }
        }

        void OnDeath() => Cleanup();
        /// <summary>
        /// Uses the same cooldown as the closing-speed check, so a hit during cooldown does not
        /// dodge.
        /// </summary>
        void OnDamaged() => TriggerDodge(0.6f); // taking a blow is the earliest incoming-danger read

        /// <summary>
        /// The multiplier is restored before the component goes away; otherwise the body would keep
        /// walking at the reduced weight. Only this component is destroyed, not the unit.
        /// </summary>
        void Cleanup()
        {
            // Restore the parent's original walking before the brain is destroyed.
            if (movementHandler) movementHandler.multiplier = originalWalkSpeed;
            if (data) data.healthHandler.deathEvent.RemoveListener(OnDeath);
            Destroy(this);
        }

        void Update()
        {
            // Also covers the unit or its data having been destroyed.
            if (!unit || !data || data.Dead)
            {
                Cleanup();
                return;
            }

            // While the unit's AI is inactive, hand full control back and do nothing.
            if (unit.api != null && !unit.api.Active)
            {
                // The weight eases back to 1 through ApplyWeight rather than jumping.
                targetWeight = 1f;
                ApplyWeight();
                return;
            }

            // Timers run below zero without clamping. Every test uses > 0 or <= 0, so the
            // overshoot does no harm.
            float dt = Time.deltaTime;
            lockTimer -= dt;
            retreatCooldownTimer -= dt;
            dodgeCooldownTimer -= dt;
            scanTimer -= dt;

            if (scanTimer <= 0f)
            {
                // This resets rather than adds, so one long frame causes a single scan, not a
                // burst of catch-up scans.
                scanTimer = scanInterval;
                Scan();
                // Decide reads Scan's fresh counts and powers, so it must run after it.
                Decide();
            }

            // RunTactic sets targetWeight before ApplyWeight consumes it.
            RunTactic(dt);
            CheckIncomingAttack();
            ApplyWeight();
        }

        void FixedUpdate()
        {
            // Pushes only while grounded, so airborne bodies are not steered.
            if (!unit || !data || data.Dead || !data.isGrounded) return;
            if (unit.api != null && !unit.api.Active) return;

            // Steering is a direction vector scaled by the unit's reference force.
            // Scaled by muscleControl so an impaired body cannot out-run the impairment,
            // and by originalWalkSpeed so upgrades still count.
            float scale = referenceForce * originalWalkSpeed * steerStrength * Mathf.Clamp01(data.muscleControl);
            Vector3 target = desired * scale;

            // With steerLerp 6 and a 0.02 s step, each step closes 12% of the gap. Lerp clamps t
            // at 1, so larger values snap instead of overshooting.
            steer = Vector3.Lerp(steer, target, steerLerp * Time.fixedDeltaTime);

            Vector3 fin = steer;

            // Dodge layers on top, always, regardless of the weight.
            if (dodgeTimer > 0f)
            {
                dodgeTimer -= Time.fixedDeltaTime;            
                // Example: 10 × 1 × 3 = 30, times a strength of 0.6 or 1. Unlike steering, this is
                // not scaled by muscleControl.
                fin += dodgeDir * referenceForce * originalWalkSpeed * dodgeStrength;
            }

            if (fin.sqrMagnitude < 0.0001f) return;

            // Push the whole body along the steering direction.
            foreach (Rigidbody rb in data.allRigs.AllRigs)
                rb.AddForce(fin, ForceMode.Acceleration);
        }

        /// <summary>
        /// Settles the weight toward its target, then hands it to the parent's walk.
        /// A short ease means a unit never snaps between driven and undriven.
        /// </summary>
        void ApplyWeight()
        {
            // At 8 per second, a full swing between 1 and 0 takes 0.125 s.
            aiWeight = Mathf.MoveTowards(aiWeight, targetWeight, 8f * Time.deltaTime);
            if (movementHandler) movementHandler.multiplier = originalWalkSpeed * aiWeight;
        }

        // =====================================================================
        // Sensing
        // =====================================================================
        void Scan()
        {
            friendPower = 0f; enemyPower = 0f;
            friendCount = 0; enemyCount = 0; enemyRanged = 0;
            friendCentroid = Vector3.zero; enemyCentroid = Vector3.zero; separation = Vector3.zero;

            Vector3 me = data.mainRig.position;
            float senseSqr = senseRadius * senseRadius;
            float sepSqr = separationRadius * separationRadius;

            Team myTeam = data.team;
            List<Unit> friends = teamSystem.GetTeamUnits(myTeam);
            List<Unit> enemies = teamSystem.GetTeamUnits(Opposing(myTeam));

            // The unit itself is skipped here and its cost is added once after both loops.
            for (int i = 0; i < friends.Count; i++)
            {
                Unit u = friends[i];
                if (!Alive(u) || u == unit) continue;
                Vector3 p = u.data.mainRig.position;
                Vector3 d = p - me;
                float sq = d.sqrMagnitude;
                if (sq > senseSqr) continue;

                friendCount++;
                friendPower += Cost(u);
                friendCentroid += p;

                // The push grows as allies get closer, and the 0.2 floor caps it. At 1 m it is 1;
                // at 0.4 m it is 0.4 / 0.2 = 2.
                if (sq < sepSqr)
                    separation += Flat(me - p) / Mathf.Max(sq, 0.2f);
            }

            for (int i = 0; i < enemies.Count; i++)
            {
                Unit u = enemies[i];
                if (!Alive(u)) continue;
                Vector3 p = u.data.mainRig.position;
                if ((p - me).sqrMagnitude > senseSqr) continue;

                enemyCount++;
                enemyPower += Cost(u);
                enemyCentroid += p;
                if (IsRanged(u)) enemyRanged++;
            }

            // With a count of zero, the centroid stays at the world origin.
            if (friendCount > 0) friendCentroid /= friendCount;
            if (enemyCount > 0) enemyCentroid /= enemyCount;

            // The unit itself counts toward its group - it is fighting alongside it.
            friendPower += Cost(unit);
        }

        // =====================================================================
        // Decision
        // =====================================================================
        void Decide()
        {
            // Without a target, Charge is set with no lock, ignoring any current lock.
            if (!HasTarget())
            {
                SetTactic(Tactic.Charge, 0f);
                return;
            }

            if (lockTimer > 0f) return; // hold the current plan; do not flip-flop

            // A max health of 0 counts as full health, so it can never trigger a retreat.
            float health = data.maxHealth > 0f ? data.health / data.maxHealth : 1f;
            // When no enemy power is sensed, the ratio becomes 10 and reads as clearly winning.
            // Example: 400 against 250 gives 1.6, which is at least 1.5, so Charge.
            float ratio = enemyPower > 0.01f ? friendPower / enemyPower : 10f;

            Vector3 me = data.mainRig.position;
            Vector3 tgt = data.targetData.mainRig.position;
            // This is a 3D distance, while RunTactic measures on the flat plane.
            float dist = Vector3.Distance(me, tgt);

            // 1) Outmatched, badly hurt, and not still cooling down: pull back.
            if (health < retreatHealth && ratio < 1.2f && retreatCooldownTimer <= 0f)
            {
                // The checks below run in order and the first match wins. For example, a ranged
                // unit kites even when outnumbered, unless it is retreating.
                SetTactic(Tactic.Retreat, 2.5f);
                return;
            }

            // 2) Ranged: keep its distance instead of marching in.
            if (selfRanged)
            {
                SetTactic(Tactic.Kite, 0.5f);
                return;
            }

            // 3) Facing mostly ranged, with none of its own: close the distance fast,
            //    because every step inside is a step under their fire.
            if (enemyCount > 0 && enemyRanged * 2 > enemyCount)
            {
                // Example: 3 ranged of 5 gives 6 > 5, so Charge. 2 of 4 gives 4, not > 4, so it
                // falls through.
                SetTactic(Tactic.Charge, 0.5f);
                return;
            }

            // 4) Meaningfully outnumbered while scattered: fall back toward the group.
            if (ratio < regroupPowerRatio && friendCount > 0 && dist > 5f
                && Vector3.Distance(me, friendCentroid) > 4f)
            {
                SetTactic(Tactic.Regroup, 1f);
                return;
            }

            // 5) Clearly winning: plain press.
            if (ratio >= overwhelmPowerRatio)
            {
                SetTactic(Tactic.Charge, 0.5f);
                return;
            }

            // 6) Otherwise flank while still outside `engageDistance`, and brawl with
            //    lunges and sidesteps once inside it.
            SetTactic(dist > engageDistance ? Tactic.Flank : Tactic.Skirmish, 0.5f);
        }

        /// <summary>
        /// Leaving Retreat arms the retreat cooldown. Setting the tactic already in force only
        /// refreshes the lock and keeps the phase and orbit side.
        /// </summary>
        void SetTactic(Tactic next, float lockTime)
        {
            if (tactic == Tactic.Retreat && next != Tactic.Retreat)
                retreatCooldownTimer = retreatCooldown;

            if (next != tactic)
            {
                tactic = next;
                lunging = true;
                phaseTimer = Random.Range(0.8f, 1.6f);
                strafeSign = Random.value < 0.5f ? -1f : 1f;

                if (next == Tactic.Flank && HasTarget())
                {
                    // Flank around the side of the target's current facing.
                    Vector3 rel = Flat(data.mainRig.position - data.targetData.mainRig.position);
                    Vector3 right = Vector3.Cross(Vector3.up, TargetForward());
                    // The orbit continues on whichever side of the target's facing the unit
                    // already stands.
                    strafeSign = Vector3.Dot(right, rel) >= 0f ? 1f : -1f;
                }
            }

            // The lock is renewed even when the tactic is unchanged.
            lockTimer = lockTime;
        }

        // =====================================================================
        // Tactics
        //
        // Each tactic fills `desired` (the direction the body should move) and
        // `targetWeight` (how much the parent's own walking still applies). Movement
        // is described as a direction rather than a force so `muscleControl` and
        // `multiplier` are always respected in FixedUpdate.
        // =====================================================================
        void RunTactic(float dt)
        {
            // Cleared every frame, so Charge, or having no target, leaves zero steering and full
            // parent walking.
            desired = Vector3.zero;
            targetWeight = 1f;

            if (!HasTarget() || tactic == Tactic.Charge) return; // Charge leaves movement to the parent

            Vector3 me = data.mainRig.position;
            Vector3 tgt = data.targetData.mainRig.position;
            Vector3 toEnemy = Flat(tgt - me);
            float dist = toEnemy.magnitude;
            // When standing on the target, its own forward is used so fwd stays a unit vector.
            Vector3 fwd = dist > 0.01f ? toEnemy / dist : data.mainRig.transform.forward;
            Vector3 side = Vector3.Cross(Vector3.up, fwd) * strafeSign;

            switch (tactic)
            {
                // A dot product above 0.2 means the unit is still in front of the target, within
                // about 78° of its facing.
                case Tactic.Flank:
                    // Orbit around the side until BEHIND the target.
                    if (Vector3.Dot(TargetForward(), Flat(me - tgt).normalized) > 0.2f)
                    {
                        // Still in front: circle the side.
                        desired = side * 1.0f + fwd * 0.45f;
                        targetWeight = 0f;
                    }
                    // else: behind them - stop circling and simply close (parent handles it).
                    break;

                case Tactic.Skirmish:
                    phaseTimer -= dt;
                    if (phaseTimer <= 0f)
                    {
                        lunging = !lunging;
                        // Lunges last 1.0–1.8 s and back-offs 0.6–1.1 s, so more time is spent
                        // pressing in.
                        phaseTimer = lunging ? Random.Range(1.0f, 1.8f) : Random.Range(0.6f, 1.1f);
                        // Occasionally switch orbit direction while fighting, so a whole
                        // group of brains does not circle the same way in lock-step.
                        if (!lunging && Random.value < 0.5f) strafeSign = -strafeSign;
                    }

                    if (!lunging)
                    {
                        // Back off: harder when very close, lightly otherwise.
                        float back = dist < 2f ? 0.9f : 0.3f;
                        // Side 1 with back 0.9 has a length of about 1.35, which is clamped to 1.2
                        // below.
                        desired = side * 1.0f - fwd * back;
                        targetWeight = 0f;
                    }
                    // lunging: press straight in - parent movement is the lunge.
                    break;

                case Tactic.Kite:
                    {
                        // Hold the parent's own attack distance.
                        float atk = unit.m_AttackDistance;
                        // Example: an attack distance of 12 gives a band of 6 to 12. Below 6 the
                        // unit backs off, and above 12 the parent closes in.
                        float gap = Mathf.Max(4f, atk * 0.5f);
                        if (dist < gap)
                        {
                            desired = -fwd * 1.0f + side * 0.5f;
                            targetWeight = 0f;
                        }
                        else if (dist <= atk)
                        {
                            // Already in the band: hold it and strafe so it is a hard
                            // target instead of standing in the open.
                            desired = side * 0.6f;
                            targetWeight = 0f;
                        }
                        // else: outside the band - close (parent handles it).
                        break;
                    }

                case Tactic.Regroup:
                    {
                        Vector3 back = Flat(friendCentroid - me);
                        // Within 3 of the centroid, desired stays zero while the weight is 0, so
                        // the unit holds still. Separation is not added to a zero intent.
                        if (back.magnitude > 3f) desired = back.normalized;
                        targetWeight = 0f;
                        break;
                    }

                case Tactic.Retreat:
                    {
                        // Flees from the mass of sensed enemies, or from the target alone if none
                        // were sensed.
                        Vector3 away = Flat(me - (enemyCount > 0 ? enemyCentroid : tgt));
                        // If the unit sits on that point, it falls back to straight away from the
                        // target.
                        away = away.sqrMagnitude > 0.01f ? away.normalized : -fwd;
                        // Head for own side too, so a retreating unit does not end up
                        // wandering off alone.
                        Vector3 escape = away;
                        if (friendCount > 0)
                            escape = escape + Flat(friendCentroid - me).normalized * 0.8f;
                        desired = escape.normalized * 1.1f;
                        targetWeight = 0f;
                        break;
                    }
            }

            // Never walk back into your own people. This blends in rather than
            // replacing the intent.
            if (separation.sqrMagnitude > 0.0001f && desired.sqrMagnitude > 0.0001f)
                desired += Vector3.ClampMagnitude(separation, 1f) * 0.6f;

            // Caps the sum of the blended terms so no tactic can exceed 1.2 times the base scale.
            desired = Vector3.ClampMagnitude(desired, 1.2f);
        }

        // =====================================================================
        // Incoming danger
        // =====================================================================
        void CheckIncomingAttack()
        {
            if (dodgeCooldownTimer > 0f || !HasTarget()) return;

            Rigidbody targetRb = data.targetData.mainRig;
            Vector3 to = Flat(data.mainRig.position - targetRb.position);
            float dist = to.magnitude;
            // Only blows from within 3.5 m on the flat plane count.
            if (dist < 0.01f || dist > 3.5f) return;

            // How fast it is closing on this unit specifically.
            float closing = Vector3.Dot(Flat(targetRb.velocity), to / dist);
            // The target's speed along the line toward this unit. Example: moving straight in at 4
            // beats the default of 3.
            if (closing > incomingSpeed)
                TriggerDodge(1f);
        }

        void TriggerDodge(float strength)
        {
            if (!data || dodgeCooldownTimer > 0f) return;

            Vector3 dir;
            if (HasTarget())
            {
                Vector3 fwd = Flat(data.targetData.mainRig.position - data.mainRig.position).normalized;
                float s = Random.value < 0.5f ? -1f : 1f;
                // Sideways with a slight backward lean. Normalizing keeps the length at 1 before
                // strength scales it.
                dir = (Vector3.Cross(Vector3.up, fwd) * s - fwd * 0.35f).normalized;
            }
            else
            {
                dir = Flat(Random.insideUnitSphere).normalized;
            }

            dodgeDir = dir * strength;
            dodgeTimer = dodgeDuration;
            // Both dodge triggers arm the same cooldown here.
            dodgeCooldownTimer = dodgeCooldown;
        }

        // =====================================================================
        // Helpers
        // =====================================================================
        bool HasTarget() => data != null && data.targetData && data.targetData.mainRig && !data.targetData.Dead;

        Vector3 TargetForward()
        {
            Vector3 f = data.targetData.characterForwardObject
                ? Flat(data.targetData.characterForwardObject.forward)
                : Flat(data.targetData.mainRig.transform.forward);
            // A near-vertical forward falls back to world forward so the result is never zero.
            return f.sqrMagnitude > 0.001f ? f.normalized : Vector3.forward;
        }

        static Vector3 Flat(Vector3 v) { v.y = 0f; return v; }
        static bool Alive(Unit u) => u && u.data && u.data.mainRig && !u.data.Dead;

        float Cost(Unit u)
        {
            // Keyed by instance id. Entries are kept for the component's lifetime.
            int id = u.GetInstanceID();
            if (!costCache.TryGetValue(id, out float cost))
            {
                // Units without a blueprint count as 100.
                cost = u.unitBlueprint != null ? u.unitBlueprint.GetUnitCost(true) : 100f;
                costCache[id] = cost;
            }
            return cost;
        }

        /// <summary>True if either of the unit's hands is a ranged weapon.</summary>
        static bool IsRanged(Unit u)
        {
            if (!u || !u.data || !u.data.weaponHandler) return false;
            WeaponHandler wh = u.data.weaponHandler;
            if (wh.rightWeapon && wh.rightWeapon.isRange) return true;
            return wh.leftWeapon && wh.leftWeapon.isRange;
        }

        /// <summary>
        /// Any team other than Red is treated as Blue's enemy, Red.
        /// </summary>
        static Team Opposing(Team team) => team == Team.Red ? Team.Blue : Team.Red;
    }
}
