/*
 * Replaces a dying unit with loose remains: Start hooks Execute into the unit's health handler as
 * a death action. On death, Execute spawns a skull at the head and a bones object at each
 * rigidbody, plays the sound at the main rig, then destroys the unit's object.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class AncientArcherDeathEventBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Unit found on this object's root in Start; the death action reads it, so Start must run
        /// before the unit dies.
        /// </summary>
        Unit unit;
        public GameObject skull;
        public GameObject bones;
        public float volume = 1f;
        public float pitch = 0.8f;
        public string soundEffect = "Footsteps/Skeleton";


        public void Start()
        {
            // Retrieves instance of unit
            unit = this.gameObject.transform.root.GetComponent<Unit>();
            // Adds Execute function as death action in its DataHandler.
            unit.data.healthHandler.AddDieAction(new System.Action(Execute));
        }

        private void Execute()
        {
            // If unit exists, and has data
            if (unit && unit.data)
            {
                // If unit has head, and mainRig
                if (unit.data.head && unit.data.mainRig)
                {
                    Instantiate(skull,unit.data.head.transform.position, RandomQuaternion());
                    // One bones copy per rig, so a body with N rigidbodies leaves N pieces where
                    // its parts were.
                    foreach (var rig in unit.data.allRigs.AllRigs)
                    {
                        Instantiate(bones, rig.transform.position, RandomQuaternion());
                    }

                    SoundPlayer soundPlayer = ServiceLocator.GetService<SoundPlayer>();
                    if (soundPlayer)
                    {
                        soundPlayer.PlaySoundEffect(soundEffect, volume, unit.data.mainRig.position, 0, null, pitch);
                    }

                    // Remove the whole unit object, leaving only the skull and bones.
                    Destroy(unit.gameObject);
                }
            }
        }

        Quaternion RandomQuaternion()
        {
            // Each axis gets its own angle from 0 to 359 degrees, so every spawned piece lands at
            // a different tumbled orientation.
            float randomX = Random.Range(0f, 359f);
            float randomY = Random.Range(0f, 359f);
            float randomZ = Random.Range(0f, 359f);

            return Quaternion.Euler(randomX, randomY, randomZ);
        }
    }

}
