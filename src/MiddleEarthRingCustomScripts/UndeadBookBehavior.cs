/*
 * In Start, sets each child UnitSpawner's blueprint to unitToSpawn, so all of them spawn that one
 * unit type.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class UndeadBookBehavior : MonoBehaviour
    {
        public UnitBlueprint unitToSpawn;

        public void Start()
        {
            UnitSpawner[] spawners = this.gameObject.GetComponentsInChildren<UnitSpawner>();
            for (int i = 0; i < spawners.Length; i++)
            {
                spawners[i].unitBlueprint = unitToSpawn;
            }
        }
    }
}
