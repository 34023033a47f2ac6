/*
 * Each hit costs the gears Health and plays a sound. At zero or below they explode, drop a
 * DisableMechanics that acts on nearby mechanisms, and destroy themselves; both spawns use a
 * half-unit offset from the transform.
 */
using UnityEngine;

public class GearsLogic : MonoBehaviour
{
	public DisableMechanics DisablePrefab;
	public GameObject ExplosionPrefab;
	public AudioClip HitSound;

	private AudioSource m_audio;

	public int Health = 20;

	void Start () {
		m_audio = GetComponent<AudioSource> ();
	}

	public void Damage (int _damage)
	{
		Health -= _damage;
		m_audio.PlayOneShot (HitSound);

		if (Health <= 0) {
			Vector3 position = transform.position + new Vector3 (0.5f, 0.5f);
			Instantiate (ExplosionPrefab, position, Quaternion.identity);
			Instantiate (DisablePrefab, position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
