// Stand-in for the mod library DirectEmbedNest (CaltaRia.DirectEmbedNest), written from the
// plug-in's calls: it creates factions and unit blueprints, registers prefabs by name in the
// game's content database under new DatabaseIDs, and finds them again by name.
using System.Collections.Generic;
using HarmonyLib;
using Landfall.TABS;
using UnityEngine;

namespace DirectEmbedNest.Libraries
{
    public static class TABSLib
    {
        public static DM.LandfallContentDatabase landfallContentDatabase => ContentDatabase.Instance().LandfallContentDatabase;
    }

    public static class DENLib
    {
        internal static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, UnitBlueprint> blueprints = new Dictionary<string, UnitBlueprint>();

        public static GameObject GetObject(string name) => objects.GetValueOrDefault(name);
        public static UnitBlueprint GetBlueprint(string name) => blueprints.GetValueOrDefault(name);
    }
}

namespace DirectEmbedNest.Utilities
{
    using DirectEmbedNest.Libraries;

    public static class UTICreate
    {
        static int nextId;

        /// <summary>A new DatabaseID in the mod's range, which idSeed names.</summary>
        static DatabaseID Register(Object asset, int idSeed)
        {
            var id = new DatabaseID(idSeed, ++nextId);
            TABSLib.landfallContentDatabase.Add(id, asset);
            return id;
        }

        /// <summary>The two flags and the order are the game's faction-list settings, which the stand-in does not model.</summary>
        public static Faction CreateFaction(string name, Sprite icon, bool listed, bool unlocked, Color color, int order, int idSeed)
        {
            var faction = ScriptableObject.CreateInstance<Faction>();
            faction.name = faction.Entity.Name = name;
            faction.Entity.SpriteIcon = icon;
            Register(faction, idSeed);
            return faction;
        }

        public static UnitBlueprint CreateUnit(string name, int cost, int order, int idSeed, Faction faction, Sprite icon)
        {
            var unit = ScriptableObject.CreateInstance<UnitBlueprint>();
            unit.name = unit.Entity.Name = name;
            unit.Entity.SpriteIcon = icon;
            unit.cost = cost;
            faction.Units.Add(unit);
            Register(unit, idSeed);
            DENLib.blueprints[name] = unit;
            return unit;
        }

        public static GameObject InitObject(string name, GameObject prefab, Sprite icon, string modId, int order, int idSeed)
        {
            prefab.name = name;
            Register(prefab, idSeed);
            DENLib.objects[name] = prefab;
            return prefab;
        }
    }

    public static class UTIExtensions
    {
        /// <summary>Sets a field by name, private or public, declared on the object's type or a base type.</summary>
        public static void ForceSetField(this object obj, string fieldName, object value) => AccessTools.Field(obj.GetType(), fieldName).SetValue(obj, value);
    }
}
