/*
 * Smoothly follows Target at z=-10 and keeps the followed point at or above (8, 7). It also adds
 * random shake of up to NoiseAmount on each axis.
 */
using UnityEngine;
using System;

public class CameraTracker : MonoBehaviour
{
	public Transform Target;

	private Vector2 m_currentSpeed;
	public float NoiseAmount = 0f;

	void Start () {
		transform.position = new Vector3 (Target.position.x, Target.position.y, -10);
	}

	void Update ()
	{
		var playerScript = Target.GetComponent<ObmeraController> ();
		// The camera freezes in place while the player is respawning.
		if (playerScript != null && playerScript.IsRespawning) {
			return;
		}
		Vector2 t = Target.transform.position;
		Vector2 currentS = transform.position;
		Vector2 dest = Vector2.SmoothDamp (currentS, t, ref m_currentSpeed, 0.25f, 64, Time.deltaTime);
		dest = Vector2.Max (new Vector2(8, 7), dest);

		// Shake fades at two units per second, so a NoiseAmount of 1 reaches 0 in half a second;
		// Mathf.Max holds it at zero after that.
		NoiseAmount = Mathf.Max (0, NoiseAmount - Time.deltaTime * 2f);

		var noise = new Vector2 (UnityEngine.Random.Range (-NoiseAmount, NoiseAmount),
		                        UnityEngine.Random.Range (-NoiseAmount, NoiseAmount));

		transform.position = new Vector3 (dest.x + noise.x, dest.y + noise.y, -10);
	}

}
