using UnityEngine;

/// <summary>
/// A fade: incrementStep runs from 0 to 1 over duration seconds each time the object is switched
/// on.
/// </summary>
public class curve_fadeout_image : MonoBehaviour {

	public float duration = 1f;

	[HideInInspector]
	public float incrementStep;

	void OnEnable () {
		incrementStep = 0f;
	}

	void Update () {
		incrementStep = Mathf.MoveTowards(incrementStep, 1f, Time.deltaTime / duration);
	}

	public void fade_out() {
		incrementStep = 0f;
	}
}
