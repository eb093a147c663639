/*
 * Tracks which add-object effect is running and, when it is the soul-fire change, sets the team
 * holder it creates to the side opposite its source. The prefix and postfix bracket DoEffect, so
 * the team-holder postfix acts only on AddTeamHolder calls made during an effect. The source side
 * comes from the unit passed in or found near the target or effect, or failing that from a team
 * holder found the same way.
 */
using System;
using System.Reflection;
using HarmonyLib;
using Landfall.TABS;
using UnityEngine;


namespace MiddleEarthRingHarmonyPatch;

[HarmonyPatch(typeof(AddObjectEffect), nameof(AddObjectEffect.DoEffect))]
public static class AddObjectEffectPatch
{
    /// <summary>
    /// Per thread, set for the length of a DoEffect call and null outside it.
    /// </summary>
    [ThreadStatic] public static AddObjectEffect CurrentEffect;

    [HarmonyPrefix]
    private static void Prefix(AddObjectEffect __instance)
    {
        CurrentEffect = __instance;
    }

    [HarmonyPostfix]
    private static void Postfix()
    {
        CurrentEffect = null;
    }
}

[HarmonyPatch]
public static class TeamHolderPatch
{
    private static MethodBase TargetMethod()
    {
        return AccessTools.Method(
            typeof(TeamHolder),
            "AddTeamHolder",
            new[] { typeof(GameObject), typeof(Unit), typeof(TeamHolder) });
    }

    [HarmonyPostfix]
    private static void Postfix(
        GameObject target,
        Unit unit,
        TeamHolder spawnerRootTeamHolder,
        TeamHolder __result)
    {
        if (AddObjectEffectPatch.CurrentEffect == null || __result == null)
            return;

        // && binds tighter than ||, so this is true when a non-null target's name matches or the
        // effect's own name does.
        bool isSoulfireEffect =
            target != null && target.name.Contains("Eff_SoulsfireChange") ||
            AddObjectEffectPatch.CurrentEffect.name.Contains("Eff_SoulsfireChange");

        if (!isSoulfireEffect)
            return;

        // Searched in order; each missing value is taken from the first candidate that yields one,
        // and later candidates don't replace it.
        Transform[] candidates =
        {
            target != null ? target.transform : null,
            AddObjectEffectPatch.CurrentEffect.transform,
            AddObjectEffectPatch.CurrentEffect.transform.root
        };

        foreach (var source in candidates)
        {
            if (source == null)
                continue;

            if (unit == null)
                unit = source.GetComponentInParent<Unit>();

            if (unit == null)
                unit = source.GetComponentInChildren<Unit>(true);

            if (spawnerRootTeamHolder == null)
                spawnerRootTeamHolder = source.GetComponentInParent<TeamHolder>();

            if (spawnerRootTeamHolder == null)
                spawnerRootTeamHolder = source.GetComponentInChildren<TeamHolder>(true);
        }

        if (unit != null)
        {
            // A red unit gives blue; any other team gives red.
            __result.team = unit.Team == Team.Red ? Team.Blue : Team.Red;
            return;
        }

        // Used only when no unit was passed in or found.
        if (spawnerRootTeamHolder != null)
        {
            __result.team = spawnerRootTeamHolder.team == Team.Red
                ? Team.Blue
                : Team.Red;
            return;
        }

        Debug.LogError("👁 👁");
    }
}
