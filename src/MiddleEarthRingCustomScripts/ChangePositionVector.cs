/*
 * Sets the object's local position once on Start from the three float fields.
 */
using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class ChangePositionVector : MonoBehaviour
    {
        public float xscale;
        public float yscale;
        public float zscale;
        public void Start()
        {
            gameObject.transform.localPosition = new Vector3(xscale, yscale, zscale);
        }
    }
}
