/*
 * Reaction for a passive that cancels hits by chance. The damage prefix calls DoIt, which plays
 * the sound and spawns the indication object at the hit position, each only if present.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class HardenedBodyPassiveMovement : MonoBehaviour
    {
        public GameObject indicationObject;
        public string soundEffect = "Effects/BoneSpell";
        public float volume = 1f;
        public float pitch = 0.8f;
        /// <summary>
        /// Probability from 0 to 1. The damage prefix rolls Random.Range(0, 1) against it, so 0.1
        /// cancels about one hit in ten.
        /// </summary>
        public float percentageChance = 0.1f;

        public void DoIt(Vector3 pos)
        {
            SoundPlayer soundPlayer = ServiceLocator.GetService<SoundPlayer>();
            if (soundPlayer)
            {
                soundPlayer.PlaySoundEffect(soundEffect, volume, pos, 0, null, pitch);
            }
            if (indicationObject)
            {
                Instantiate(indicationObject, pos, Quaternion.identity);
            }
        }
    }
}
