/*
 * Pulses the object's scale around its size at Start until StopScaling, which puts that size back.
 */
using UnityEngine;

public class ScaleItween : MonoBehaviour {

		private Vector3 initialScale;
		private bool isScaling;

		void Start()
		{
				initialScale = transform.localScale;
				StartScaling ();
		}

		void Update()
		{
				if (isScaling) {
						// The factor swings between 0.9 and 1.1 of the initial scale.
						transform.localScale = initialScale * (1 + Mathf.Sin (Time.time * 4f) * 0.1f);
				}
		}

		public void StartScaling()
		{
				isScaling = true;
		}

		public void StopScaling()
		{
				isScaling = false;
				transform.localScale = initialScale;
		}
}
