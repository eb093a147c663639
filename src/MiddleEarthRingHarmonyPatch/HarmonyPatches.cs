using System;
using System.Reflection;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.GameMode.Interactable;
using UnityEngine;

namespace MiddleEarthRingHarmonyPatch
{
    [HarmonyPatch(typeof(AddObjectEffect), nameof(AddObjectEffect.DoEffect))]
    public static class AddObjectEffectPatch
    {
        /// <summary>
        /// Marks the DoEffect call in progress on this thread; the TeamHolder postfix acts only
        /// while it is set.
        /// </summary>
        [ThreadStatic]
        public static AddObjectEffect CurrentEffect;
        [HarmonyPrefix]
        private static void Prefix(AddObjectEffect __instance) => CurrentEffect = __instance;
        [HarmonyPostfix]
        private static void Postfix() => CurrentEffect = null;
    }

    [HarmonyPatch]
    public static class TeamHolderPatch
    {
        // Don't have to target [HarmonyPatch(typeof(TeamHolder), nameof(TeamHolder.AddTeamHolder))] directly, since targeting [HarmonyPatch(typeof(AddObjectEffect), "DoEffect")]'s prefix and postfix will detect if this function was called from AddObjectEffect anyway. The parameters of AddTeamHolder could be changed which would break this patch, and including the use of a small method like TargetMethod won't break anything while making sure this "compatibility patch" works the intended way
        private static MethodBase TargetMethod() => AccessTools.Method(typeof(TeamHolder), "AddTeamHolder", new Type[]
        {
            typeof(GameObject),
            typeof(Unit),
            typeof(TeamHolder)
        });

        [HarmonyPostfix]
        private static void Postfix(GameObject target, Unit unit, TeamHolder spawnerRootTeamHolder, TeamHolder __result)
        {
            // Only objects added through AddObjectEffect are retargeted.
            if (AddObjectEffectPatch.CurrentEffect == null || __result == null) return;

            Unit unit2 = unit;
            TeamHolder teamHolder = spawnerRootTeamHolder;
            // try find info from caller chain, but don't rely on it being "YOURS" only! can only assume, because sometimes it could be found through other methods, and it could cause accidental changes to other objects
            foreach (var info in new Transform[]{target != null ? target.transform : null, AddObjectEffectPatch.CurrentEffect.transform, AddObjectEffectPatch.CurrentEffect.transform.root})
            {
                // Sources are searched target first, then the effect, then its root. Passed-in
                // arguments win, and parents are checked before children, inactive ones included.
                if (info == null) continue;
                if (unit2 == null) unit2 = info.GetComponentInParent<Unit>();
                if (unit2 == null) unit2 = info.GetComponentInChildren<Unit>(true);
                if (teamHolder == null) teamHolder = info.GetComponentInParent<TeamHolder>();
                if (teamHolder == null) teamHolder = info.GetComponentInChildren<TeamHolder>(true);
            }

            // if an owner unit exists, use the opposite team
            if (unit2 != null)
            {
                // The owner unit's team wins over any team holder. Red becomes Blue and any other
                // team becomes Red.
                __result.team = unit2.Team == Team.Red ? Team.Blue : Team.Red;
                return;
            }

            // otherwise if a team holder exist as is, just use the opposite team of that team holder
            if (teamHolder != null)
            {
                __result.team = teamHolder.team == Team.Red ? Team.Blue : Team.Red;
                return;
            }

            // When neither a unit nor a team holder is found, the team is left unchanged.
            Debug.LogError($"👁  👁");
        }
    }
}
