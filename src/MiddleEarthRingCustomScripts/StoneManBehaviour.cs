/*
 * Turns a unit into a sinking statue on death. Start registers DeathAction with the unit's health
 * handler. DeathAction adds a SinkOnDeath component and calls Sink, makes every rig kinematic,
 * plays a particle effect at each rigidbody and plays the configured sound at the main rig. Once
 * the unit is dead, Update sets every ConfigurableJoint's linear and angular motion to Free on
 * each frame.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class StoneManBehaviour : MonoBehaviour
    {
        Unit unit;
        public string soundEffect;

        public void Start()
        {
            // The search starts at the root, so this script can sit on any child of the unit;
            // Update reads unit.data every frame, so the search must find a unit.
            unit = this.gameObject.transform.root.GetComponentInChildren<Unit>();
            unit.data.healthHandler.AddDieAction(new System.Action(DeathAction));
        }

        void DeathAction()
        {
            if (unit)
            {
                unit.gameObject.AddComponent<SinkOnDeath>().Sink();
                for (int i = 0; i < unit.data.allRigs.AllRigs.Length; i++)
                {
                    // Kinematic rigs ignore forces and gravity, so the body keeps its final pose
                    // instead of collapsing like a ragdoll.
                    unit.data.allRigs.AllRigs[i].isKinematic = true;
                }
                SpawnParticles();
                ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect(soundEffect, 1.3f, unit.data.mainRig.position, 0, null, 1f);
            }
        }

        public void Update()
        {
            if (unit.data.Dead)
            {
                for (int i = 0; i < unit.GetComponentsInChildren<ConfigurableJoint>().Length; i++)
                {
                    var joint = unit.GetComponentsInChildren<ConfigurableJoint>()[i];
                    joint.xMotion = ConfigurableJointMotion.Free;
                    joint.yMotion = ConfigurableJointMotion.Free;
                    joint.zMotion = ConfigurableJointMotion.Free;
                    joint.angularXMotion = ConfigurableJointMotion.Free;
                    joint.angularYMotion = ConfigurableJointMotion.Free;
                    joint.angularZMotion = ConfigurableJointMotion.Free;

                }
            }
        }

        public bool SwitchBool(bool currentBool)
        {
            return !currentBool;
        }

        public void SpawnParticles()
        {
            Rigidbody[] rigs = unit.GetComponentsInChildren<Rigidbody>();
            for (int i = 0; i < rigs.Length; i++)
            {
                ServiceLocator.GetService<ParticlePlayer>().PlayEffect(0, rigs[i].position, Vector3.up);
            }
        }

    }
}
