using Landfall.TABS;
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class StrugglerPassiveMovementBehaviour : MonoBehaviour
	{
		public void Start()
		{
			this.unit = base.transform.root.GetComponentInChildren<Unit>();
		}

		public void DoBuff()
		{
			if (unit && unit.data && !unit.data.Dead && unit.data.mainRig)
			{
				// The value passed is the unit's current multiplier times this field: 1 × 2 = 2 by
				// default.
				unit.AddAttackSpeed(unit.attackSpeedMultiplier * attackSpeedMultiplier);
				DelayEvent[] eventToDelay = base.GetComponentsInChildren<DelayEvent>();
				foreach(DelayEvent dv in eventToDelay) dv.Go();
			}
		}

		public float attackSpeedMultiplier = 2f;
		public float timer = 0.1f;

		private Unit unit;
		private ConditionalEvent conditionalEvent = null;

		public float counter = 0f;
		public void Update()
		{
			// Counting stops at timer, so counter never climbs past it by more than one frame.
			if(counter< timer)
				counter += Time.deltaTime;
		}

		/// <summary>
		/// Returns true at most once per timer period. The counter also resets when the unit is
		/// dead and no buff is applied.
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
