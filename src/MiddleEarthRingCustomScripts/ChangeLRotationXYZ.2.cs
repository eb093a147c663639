using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
	public class ChangeLRotationXYZ : MonoBehaviour
	{
		public void Start()
		{
			// The fields are Euler angles in degrees, applied once at Start.
			gameObject.transform.localRotation = Quaternion.Euler(xscale, yscale, zscale);
		}

		public float xscale;
		public float yscale;
		public float zscale;
	}
}
