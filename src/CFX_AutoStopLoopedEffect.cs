/*
 * Stops a looping particle system a set time after each enable by counting down in Update. It also
 * disables a CFX_Demo_Translate on the same object, if there is one.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {
	public float effectDuration = 2.5f;

	private float d;

	void OnEnable() {
		// Resetting on enable restarts the 2.5 s countdown every time the object is reactivated.
		d = effectDuration;
	}

	void Update () {
		// Once d is zero or below this branch is skipped, so Stop runs once per enable.
		if (d > 0) {
			d -= Time.deltaTime;
			if (d <= 0) {
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate autodestruct = gameObject.GetComponent<CFX_Demo_Translate>();
				if (autodestruct != null) autodestruct.enabled = false;
			}
		}
	}
}
