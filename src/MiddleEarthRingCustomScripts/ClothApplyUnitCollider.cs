/*
 * Gives every Cloth under this object the owning unit's capsule colliders on Start, so the cloth
 * collides with that unit's body.
 */
using UnityEngine;
using Landfall.TABS;
using static MiddleEarthRing.Uti;

namespace MiddleEarthRingCustomScripts
{
    public class ClothApplyUnitCollider : MonoBehaviour
    {
        public Unit unit;
		public void Start()
		{
			unit = gameObject.transform.root.GetComponentInChildren<Unit>();
			if (unit)
			{
				// Only CapsuleColliders are collected; other collider shapes on the unit are
				// ignored by the cloth.
				var cols = unit.GetComponentsInChildren<CapsuleCollider>();
				foreach (Cloth cloth in GetComponentsInChildren<Cloth>())
				{
					cloth.capsuleColliders = cols;
                }
			}
		}
    }
}
