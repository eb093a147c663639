// Stand-in for the mod library FhpSLib, written from the plug-in's calls: HelpLibrary's registries
// of content by DatabaseID and OtherLibrary's field setter.
using System.Collections.Generic;
using HarmonyLib;
using Landfall.TABS;
using UnityEngine;

namespace FhpSLib
{
    public static class HelpLibrary
    {
        public static Dictionary<DatabaseID, GameObject> m_combatMoves, m_characterProps, m_unitBases, m_weapons, m_projectiles;
        public static Dictionary<DatabaseID, Faction> m_factions;
    }

    public static class OtherLibrary
    {
        /// <summary>Sets a field by name, private or public, declared on the object's type or a base type.</summary>
        public static void SetField(object obj, string fieldName, object value) => AccessTools.Field(obj.GetType(), fieldName).SetValue(obj, value);
    }
}
