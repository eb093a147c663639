/*
 * Reaction for a passive that cancels small hits. The damage prefix calls DoIt, which plays the
 * sound through the shared SoundPlayer and spawns the indication object at the given position,
 * skipping either step when it is missing.
 */
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI;

namespace MiddleEarthRingCustomScripts
{
    public class HardRockPassiveMovement : MonoBehaviour
    {
        public GameObject indicationObject;
        public string soundEffect = "Effects/TombStonePush";
        public float volume = 0.8f;
        public float pitch = 0.8f;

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
