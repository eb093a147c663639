/*
 * Harmony prefix on HealthHandler.TakeDamage that can shrink a hit before the game applies it.
 * Prefix reads the handler's data and isInvulnerable fields by reflection and skips invalid, dead,
 * invulnerable, very young or immune targets. Otherwise ApplyDamagePassives checks the unit's
 * passives in a fixed order and changes the damage through the ref parameter, and the original
 * method then receives that value.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;
using HarmonyLib;
using MiddleEarthRingCustomScripts;
using System.Reflection;

namespace MiddleEarthRingHarmonyPatch
{
    // Targets TABS's HealthHandler.TakeDamage method
    [HarmonyPatch(typeof(HealthHandler), "TakeDamage")]
    // Internal class decorated with the HarmonyPatch attribute
    internal class TakeDamagePatch
    {
        // Called from the prefix before the damage is applied
        public static void ApplyDamagePassives(DataHandler dataHandler, ref float damage, Unit damager, DamageType damageType)
        {
            GameObject gameObject = dataHandler.transform.root.gameObject;

            if (dataHandler.mainRig == null || !gameObject)
                return;

            HardRockPassiveMovement hardRock = gameObject.GetComponentInChildren<HardRockPassiveMovement>();

            // Hits under 200 are zeroed outright: 150 becomes 0, while 250 goes on to the next
            // checks unchanged.
            if (hardRock && damage < 200f)
            {
                // Negate the damage
                damage = 0f;

                // Execute the reaction logic
                hardRock.DoIt(dataHandler.mainRig.position);
                return; // Exit early. Once damage is negated, we don't need to check other passives.
            }

            HardenedBodyPassiveMovement hardenedBody = gameObject.GetComponentInChildren<HardenedBodyPassiveMovement>();

            if (hardenedBody && Random.Range(0f, 1f) <= hardenedBody.percentageChance)
            {
                damage = 0f;
                hardenedBody.DoIt(dataHandler.mainRig.position);
                return;
            }

            StrugglerPassiveMovementBehaviour struggler = gameObject.GetComponentInChildren<StrugglerPassiveMovementBehaviour>();

            // Reached only when neither earlier passive cancelled the hit, and only when the
            // passive's own CanDo allows it; halving turns 250 into 125.
            if (struggler && struggler.CanDo())
            {
                damage = damage * 0.5f;
                return;
            }
        }

        static void Prefix(HealthHandler __instance, ref float damage, Unit damager, DamageType damageType)
        {
            // Guard against NaN/Infinity payloads
            if (float.IsNaN(damage) || float.IsInfinity(damage) || damage <= 0) return;

            FieldInfo dataField = typeof(HealthHandler).GetField("data", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            DataHandler data = dataField?.GetValue(__instance) as DataHandler;

            FieldInfo invulnField = typeof(HealthHandler).GetField("isInvulnerable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Casting the value to bool? gives null when the field is not found, so
            // invulnerability then counts as false.
            bool isInvulnerable = (invulnField?.GetValue(__instance) as bool?) ?? false;

            // Early return if target is already dead or invulnerable
            if (data == null || data.Dead || isInvulnerable) return;

            // Damage taken in a unit's first 0.3 seconds of life, or while immunityForSeconds is
            // positive, skips the passives and reaches the original method at full value.
            if (data.lifeTime >= 0.3f)
            {
                if (data.immunityForSeconds <= 0 || damage <= 0)
                {
                    if (data.health > 0)
                        ApplyDamagePassives(data, ref damage, damager, damageType);
                }
            }
        }
    }
}
