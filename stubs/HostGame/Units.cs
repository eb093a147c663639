// Stand-in for the host game's unit: Unit, its DataHandler and HealthHandler, weapons, teams,
// movement and the team system. No game AI: targets, grounding and movement are plain fields that
// the host sets. HealthHandler.TakeDamage and TeamHolder.AddTeamHolder stay real, patchable methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Landfall.TABS
{
    public enum Team { Red, Blue }

    public enum DamageType { Default }

    public class UnitAPI
    {
        public bool Active = true;
    }

    public class Unit : MonoBehaviour
    {
        public DataHandler data;
        public UnitBlueprint unitBlueprint;
        public UnitAPI api;
        public float m_AttackDistance = 2f;
        public float attackSpeedMultiplier = 1f;

        public Team Team => data.team;

        public void AddAttackSpeed(float amount) => attackSpeedMultiplier += amount;

        void Awake() => data = GetComponent<DataHandler>();
    }

    public class DataHandler : MonoBehaviour
    {
        public float health, maxHealth;
        public bool Dead;
        public Team team;
        public Rigidbody mainRig;
        public Transform head;
        public Transform characterForwardObject;
        public RigidbodyHolder allRigs;
        public HealthHandler healthHandler;
        public WeaponHandler weaponHandler;
        public DataHandler targetData;
        public bool isGrounded = true;
        public Vector3 groundPosition;
        public float muscleControl = 1f;
        public float lifeTime;
        public float immunityForSeconds;

        void Awake()
        {
            var rigs = GetComponentsInChildren<Rigidbody>();
            mainRig = rigs.FirstOrDefault();
            head = rigs.FirstOrDefault(r => r.name == "Head")?.transform;
            allRigs = GetComponent<RigidbodyHolder>();
            healthHandler = GetComponent<HealthHandler>();
            weaponHandler = GetComponent<WeaponHandler>();
        }

        void Update() => lifeTime += Time.deltaTime;
    }

    public class HealthHandler : MonoBehaviour
    {
        public UnityEvent deathEvent = new UnityEvent();
        DataHandler data;
        bool isInvulnerable;
        readonly List<Action> dieActions = new List<Action>();
        readonly List<Action> damageActions = new List<Action>();

        void Awake() => data = GetComponent<DataHandler>();

        public void AddDieAction(Action action) => dieActions.Add(action);
        public void AssignDamageAction(Action action) => damageActions.Add(action);

        /// <summary>Lowers health by the damage; at zero the unit dies and its die actions and deathEvent run.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TakeDamage(float damage, Vector3 direction, Unit damager = null, DamageType damageType = DamageType.Default)
        {
            if (data.Dead || isInvulnerable) return;
            data.health -= damage;
            foreach (var action in damageActions.ToList()) action();
            if (data.health > 0f) return;
            data.Dead = true;
            foreach (var action in dieActions.ToList()) action();
            deathEvent.Invoke();
        }
    }

    public class TeamHolder : MonoBehaviour
    {
        public Team team;

        /// <summary>Gives the target a TeamHolder on the unit's team, or else on the spawner root's.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TeamHolder AddTeamHolder(GameObject target, Unit unit, TeamHolder spawnerRootTeamHolder)
        {
            var holder = target.AddComponent<TeamHolder>();
            holder.team = unit ? unit.Team : spawnerRootTeamHolder ? spawnerRootTeamHolder.team : Team.Red;
            return holder;
        }
    }

    public class HoldingHandler : MonoBehaviour
    {
        public enum HandType { Right, Left }
    }

    public class Weapon : MonoBehaviour
    {
        public bool isRange;
    }

    public class MeleeWeapon : Weapon
    {
        public void Validate() { }
    }

    public class RangeWeapon : Weapon
    {
        public RangeWeapon() { isRange = true; }
        public void Validate() { }
    }

    public class WeaponItem : MonoBehaviour { }

    public class WeaponHandler : MonoBehaviour
    {
        public Weapon rightWeapon, leftWeapon;
    }

    public class RigidbodyHolder : MonoBehaviour
    {
        public bool randomizeRigidbodySizes = true;
        public Rigidbody[] AllRigs => GetComponentsInChildren<Rigidbody>();
    }

    public class EyeSpawner : MonoBehaviour
    {
        public bool randomizeEyes = true;
    }

    public class MovementHandlerData
    {
        public Move[] moves;
        public class Move
        {
            public float force;
        }
    }

    public class MovementHandler : MonoBehaviour
    {
        public float multiplier = 1f;
        public MovementHandlerData movementData;
    }
}

namespace Landfall.TABS.AI.Systems
{
    public class TeamSystem
    {
        /// <summary>The live units in the scene on that team.</summary>
        public List<Unit> GetTeamUnits(Team team) => Object.FindObjectsOfType<Unit>().Where(u => u.data && u.data.team == team).ToList();
    }
}

namespace Unity.Entities
{
    public class World
    {
        public static World Active { get; } = new World();
        readonly Dictionary<Type, object> managers = new Dictionary<Type, object>();
        public T GetOrCreateManager<T>() where T : class, new() => (T)(managers.TryGetValue(typeof(T), out var m) ? m : managers[typeof(T)] = new T());
    }
}
