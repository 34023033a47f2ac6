/*
 * Sine-oscillates the y scale around BaseScale by ±PulseScale; x stays 1 and z becomes 0.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {

	public float Frequency = 1f;
	public float PulseScale = 0.25f;
	public float BaseScale = 0.5f;

	void Start () {
	
	}
	
	void Update () {
		transform.localScale = new Vector3 (1f, BaseScale + Mathf.Sin (Time.time * Frequency) * PulseScale);
	}
}
