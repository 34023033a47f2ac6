/*
 * On any collision the bullet kills the player if it hit one, then spawns ExplosionPrefab and
 * destroys itself; JamParticleLogic also calls DestroyWithPulse.
 */
using UnityEngine;

public class EnemyBulletLogic : MonoBehaviour
{
	public GameObject ExplosionPrefab;

	void OnCollisionEnter2D (Collision2D _collision)
	{
		GameObject other = _collision.gameObject;
		var player = other.GetComponent<ObmeraController> ();
		if (player != null) {
			player.Kill ();
		}
		DestroyWithPulse ();
	}

	public void DestroyWithPulse ()
	{
		Instantiate (ExplosionPrefab, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
