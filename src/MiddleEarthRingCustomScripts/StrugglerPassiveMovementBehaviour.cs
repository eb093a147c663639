/*
 * Raises the owning unit's attack speed and fires child DelayEvents when CanDo is called and a
 * cooldown has elapsed. Update advances the counter until it reaches timer; CanDo resets it and
 * applies the buff, returning whether the buff ran.
 */
using UnityEngine;
using Landfall.TABS;
using static MiddleEarthRing.Uti;

namespace MiddleEarthRingCustomScripts
{
    public class StrugglerPassiveMovementBehaviour : MonoBehaviour
    {
        public float attackSpeedMultiplier = 2.0f;
        public float timer = 0.1f;
        private Unit unit;
        private ConditionalEvent conditionalEvent;
        public float counter;

        public void Start()
        {
            unit = transform.root.GetComponentInChildren<Unit>();
        }

        public void DoBuff()
        {
            if (unit && unit.data && !unit.data.Dead && unit.data.mainRig)
            {
                // The added amount is the unit's own multiplier scaled by this one, so a unit
                // multiplier of 1 with the default 2 adds 2.
                unit.AddAttackSpeed(unit.attackSpeedMultiplier * attackSpeedMultiplier);
                foreach (DelayEvent delayEvent in GetComponentsInChildren<DelayEvent>())
                {
                    delayEvent.Go();
                }
            }
        }

        public void Update()
        {
            if (counter < timer)
            {
                counter += Time.deltaTime;
            }
        }

        /// <summary>
        /// The counter resets even when DoBuff skips a dead or incomplete unit, so true means the
        /// cooldown was consumed, not that a buff landed.
        /// </summary>
        public bool CanDo()
        {
            if (counter >= timer)
            {
                counter = 0f;
                DoBuff();
                return true;
            }
            return false;
        }
    }
}
