/*
 * While the player is within a 20-by-20 square centred on the turret, it builds up reload time.
 * When ReloadTime is reached, it fires a pair of bullets, left and right at 10 units per second,
 * with a blast at each gun point. Damage lowers Health, and at zero or below the turret is
 * replaced by an explosion.
 */
using UnityEngine;

public class GroundTurretLogic : MonoBehaviour
{
	public Transform GunShotRight;
	public Transform GunShotLeft;
	public GameObject ProjectilePrefab;
	public GameObject BlastPrefab;
	public GameObject ExplosionPrefab;

	private float m_reloadTime;

	public AudioClip HitSound;
	public AudioClip ShootSound;

	private AudioSource m_audio;
	private ObmeraController m_player;

	public int Health = 10;
	public float ReloadTime = 2f;

	void Start () {
		m_reloadTime = 0;
		m_audio = GetComponent<AudioSource> ();
		m_player = FindObjectOfType<ObmeraController> ();
	}

	void Update () {
		if (!InRangeOfPlayer ()) {
			return;
		}

		// The reload clock pauses out of range but keeps its progress, so the turret can fire soon
		// after the player returns.
		m_reloadTime += Time.deltaTime;
		if (m_reloadTime >= ReloadTime) {
			m_audio.PlayOneShot (ShootSound);
			m_reloadTime = 0;
			Shoot ();
		}
	}

	private bool InRangeOfPlayer ()
	{
		// The comparisons are strict, so a player exactly 10 units away on either axis counts as
		// out of range.
		return transform.position.x > m_player.transform.position.x - 10
			&& transform.position.y > m_player.transform.position.y - 10
			&& transform.position.x < m_player.transform.position.x + 10
			&& transform.position.y < m_player.transform.position.y + 10;
	}

	private void Shoot ()
	{
		ShootFrom (GunShotLeft, Vector3.left * 10f);
		ShootFrom (GunShotRight, Vector3.right * 10f);
	}

	private void ShootFrom (Transform shotSource, Vector3 _velocity)
	{
			GameObject bullet = Instantiate (ProjectilePrefab, shotSource.position, Quaternion.identity) as GameObject;
			bullet.GetComponent<Rigidbody2D>().velocity = _velocity;
			Instantiate(BlastPrefab, shotSource.position, Quaternion.identity);
	}

	public void Damage (int _damage)
	{
		Health -= _damage;
		m_audio.PlayOneShot (HitSound);

		if (Health <= 0) {
			Explode();
		}
	}

	private void Explode ()
	{
		Instantiate (ExplosionPrefab, transform.position + new Vector3 (0.5f, 0.5f), Quaternion.identity);
		Destroy (gameObject);
	}
}
