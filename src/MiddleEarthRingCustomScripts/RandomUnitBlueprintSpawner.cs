/*
 * Randomizes what child UnitSpawners produce. Start gives each one a random blueprint and sets
 * ChangeUnit as its spawn action, and every call of that action re-rolls all spawners.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class RandomUnitBlueprintSpawner : MonoBehaviour
    {
        public UnitBlueprint[] unitBlueprints;
        public UnitSpawner[] unitSpawners;

        void ChangeUnit(GameObject gameObject)
        {
            // The passed object is ignored, and every spawner gets a new pick, not just the one
            // that fired.
            for (int i = 0;i < unitSpawners.Length; i++)
            {
                unitSpawners[i].unitBlueprint = RandomUnit();
            }
        }

        public void Start()
        {
            unitSpawners = this.gameObject.GetComponentsInChildren<UnitSpawner>();
            for (int i = 0;i < unitSpawners.Length ; i++)
            {
                unitSpawners[i].spawnUnitAction = new System.Action<GameObject>(ChangeUnit);
                unitSpawners[i].unitBlueprint = RandomUnit();
            }
        }

        private UnitBlueprint RandomUnit()
        {
            // The integer Random.Range excludes its upper bound, so every index can be picked; the
            // array must not be empty.
            return unitBlueprints[Random.Range(0, unitBlueprints.Length)];
        }
    }
}
