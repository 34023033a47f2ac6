/*
 * Destroys its game object once the attached particle system has finished.
 */
using UnityEngine;

public class ExplosionTest : MonoBehaviour
{
	private ParticleSystem m_particles;

	void Start () {
		m_particles = GetComponent<ParticleSystem> ();
	}

	void Update () {
		if (!m_particles.IsAlive ()) {
			Destroy (gameObject);
		}
	}
}
