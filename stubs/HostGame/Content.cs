// Stand-in for the host game's content: database IDs, factions, unit blueprints and the content
// database that holds them. A blueprint's Spawn does the game's part of building a unit: its base
// (or a plain body when it has none), its weapons, props and child moves, its team and health.
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using UnityEngine;

namespace Landfall.TABS
{
    public readonly record struct DatabaseID(int modID, int id)
    {
        /// <summary>A lone id lies in the base game's range, as the game's own (-1, id) IDs do.</summary>
        public DatabaseID(int id) : this(-1, id) { }
    }

    public class DatabaseEntity
    {
        public string Name;
        public Sprite SpriteIcon;
        public string UnlockKey { get; private set; }
        public void SetUnlockKey(string key) => UnlockKey = key;
    }

    public class Faction : ScriptableObject
    {
        public DatabaseEntity Entity = new DatabaseEntity();
        public List<UnitBlueprint> Units = new List<UnitBlueprint>();
        bool m_isSecret;
        bool m_lockSecrets;
    }

    public class UnitRig
    {
        public enum EquipType { Head, LeftHand, RightHand }
    }

    public class PropItemData
    {
        public UnitRig.EquipType m_equip;
    }

    public class UnitBlueprint : ScriptableObject
    {
        public DatabaseEntity Entity = new DatabaseEntity();
        public int cost;
        public float health = 100f;
        public float minSizeRandom = 1f, maxSizeRandom = 1f, sizeMultiplier = 1f, massMultiplier = 1f;
        public float balanceMultiplier = 1f, balanceForceMultiplier = 1f, movementSpeedMuiltiplier = 1f;
        public float dragMultiplier = 1f, animationMultiplier = 1f, stepMultiplier = 1f;
        public bool holdinigWithTwoHands, removeCloseRangeMiss;
        public GameObject UnitBase, LeftWeapon, RightWeapon;
        public GameObject[] m_props = new GameObject[0];
        public PropItemData[] m_propData = new PropItemData[0];
        public GameObject[] objectsToSpawnAsChildren = new GameObject[0];
        public List<AI.Components.Modifiers.IMovementComponent> MovementComponents = new List<AI.Components.Modifiers.IMovementComponent>();
        string VocalRef, DeathRef, footRef;
        float VoicePitch = 1f;

        public float GetUnitCost(bool includeItems) => cost;

        /// <summary>The game checks the blueprint's data here; the stand-in only fills missing arrays.</summary>
        public void Validate()
        {
            m_props ??= new GameObject[0];
            m_propData ??= new PropItemData[0];
            objectsToSpawnAsChildren ??= new GameObject[0];
        }

        public GameObject Spawn(Vector3 position, Quaternion rotation, Team team)
        {
            var root = UnitBase ? Object.Instantiate(UnitBase, position, rotation) : PlainBody(position, rotation);
            root.name = Entity.Name;
            var unit = root.GetComponent<Unit>();
            unit.unitBlueprint = this;
            unit.data.team = team;
            unit.data.health = unit.data.maxHealth = health;
            if (RightWeapon) unit.data.weaponHandler.rightWeapon = Object.Instantiate(RightWeapon, root.transform).GetComponent<Weapon>();
            if (LeftWeapon) unit.data.weaponHandler.leftWeapon = Object.Instantiate(LeftWeapon, root.transform).GetComponent<Weapon>();
            foreach (var child in m_props.Concat(objectsToSpawnAsChildren).Where(o => o)) Object.Instantiate(child, root.transform);
            return root;
        }

        static GameObject PlainBody(Vector3 position, Quaternion rotation)
        {
            var root = new GameObject();
            root.SetActive(false);
            foreach (var type in new[] { typeof(Unit), typeof(DataHandler), typeof(HealthHandler), typeof(WeaponHandler), typeof(MovementHandler), typeof(RigidbodyHolder) })
                root.AddComponent(type);
            foreach (var part in new[] { "Torso", "Head" })
                new GameObject(part).AddComponent<Rigidbody>().transform.SetParent(root.transform, false);
            root.transform.position = position;
            root.transform.rotation = rotation;
            root.SetActive(true);
            return root;
        }
    }

    public class ContentDatabase
    {
        static readonly ContentDatabase instance = new ContentDatabase();
        public static ContentDatabase Instance() => instance;
        public DM.LandfallContentDatabase LandfallContentDatabase { get; } = new DM.LandfallContentDatabase();
    }
}

namespace DM
{
    public class LandfallContentDatabase
    {
        readonly Dictionary<DatabaseID, Object> assets = new Dictionary<DatabaseID, Object>();

        /// <summary>Adds a game asset; a GameObject and its children become assets, out of the scene.</summary>
        public void Add(DatabaseID id, Object asset)
        {
            assets[id] = asset;
            if (asset is GameObject go)
                foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
        }

        public Faction GetFaction(DatabaseID id) => assets.GetValueOrDefault(id) as Faction;
        public GameObject GetCombatMove(DatabaseID id) => assets.GetValueOrDefault(id) as GameObject;
        public UnitBlueprint GetUnitBlueprint(DatabaseID id) => assets.GetValueOrDefault(id) as UnitBlueprint;
    }
}

namespace Landfall.TABS.AI.Components.Modifiers
{
    public interface IMovementComponent { }
    public class KeepPreferredDistance : IMovementComponent { }
    public class NeverStopRunning : IMovementComponent { }
}
