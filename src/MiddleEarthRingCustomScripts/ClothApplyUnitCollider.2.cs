using Landfall.TABS;
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class ClothApplyUnitCollider: MonoBehaviour
	{
		public void Start()
		{
			// Every capsule collider in the unit, including those on held items, is used. This
			// replaces any cloth colliders set in the prefab.
			this.unit = gameObject.transform.root.GetComponentInChildren<Unit>();
			if (this.unit)
			{
				CapsuleCollider[] array = this.unit.GetComponentsInChildren<CapsuleCollider>();
				Cloth[] componentsInChildren = base.GetComponentsInChildren<Cloth>();
				foreach(Cloth cloth in componentsInChildren)
				{
					cloth.capsuleColliders = array;
				}
			}
		}

		public Unit unit;
	}
}
