/*
 * Sets the object's local rotation once on Start from three Euler angles in degrees, despite the
 * field names.
 */
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class ChangeLRotationXYZ : MonoBehaviour
    {
        public float xscale;
        public float yscale;
        public float zscale;
        public void Start()
        {
            gameObject.transform.localRotation = Quaternion.Euler(xscale, yscale, zscale);
        }
    }
}
