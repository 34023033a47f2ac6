/*
 * After Open is called, the door shakes around its original local position with growing strength.
 * Once WobbleTime runs out, it spawns an explosion and destroys itself.
 */
using UnityEngine;
using System;

public class DoorLogic : MonoBehaviour
{
	public GameObject ExplosionPrefab;

	private bool m_opening;
	private Vector3 m_originalPosition;

	public float WobbleTime = 1f;

	void Start () {
		m_opening = false;
		m_originalPosition = transform.localPosition;
	}

	void Update () {
		if (m_opening) {
			WobbleTime -= Time.deltaTime;
			// Shake grows as WobbleTime falls: with the default of 1, it rises from 0 to 0.5
			// units.
			float amount = (1f - WobbleTime) * 0.5f;
			float x = UnityEngine.Random.Range (-amount, amount);
			float y = UnityEngine.Random.Range (-amount, amount);
			transform.localPosition = m_originalPosition + new Vector3 (x, y, 0);

			if (WobbleTime <= 0) {
				Instantiate (ExplosionPrefab, transform.position + new Vector3 (0.5f, 0), Quaternion.identity);
				Destroy (gameObject);
			}
		}
	}

	public void Open () {
		m_opening = true;
	}
}
