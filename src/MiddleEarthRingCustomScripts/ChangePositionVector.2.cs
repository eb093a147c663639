using UnityEngine;

namespace MiddleEarthRingCustomScripts
{
    public class ChangePositionVector : MonoBehaviour
	{
		public void Start()
		{
			// The fields are a local position, set once at Start.
			gameObject.transform.localPosition = new Vector3(xscale, yscale, zscale);
		}

		public float xscale;
		public float yscale;
		public float zscale;
	}
}
