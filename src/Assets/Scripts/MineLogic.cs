/*
 * A mine that chases the player once within DetectionRadius and explodes after taking enough
 * damage. Each frame it pushes itself toward the player, plays the detection sound only on the
 * frame tracking begins, and switches between idle and target animations.
 */
using UnityEngine;

public class MineLogic : MonoBehaviour {

	public float DetectionRadius = 7f;
	public int Health = 5;
	public GameObject ExplosionPrefab;

	private ObmeraController m_player;
	private tk2dSpriteAnimator m_animator;
	private bool m_tracking;

	private Rigidbody2D m_rigidBody;

	public AudioClip DetectSound;
	public AudioClip HitSound;

	private AudioSource m_audio;

	void Start () {
		m_player = FindObjectOfType<ObmeraController>();
		m_animator = GetComponent<tk2dSpriteAnimator>();
		m_rigidBody = GetComponent<Rigidbody2D>();
		m_tracking = false;

		m_audio = GetComponent<AudioSource>();
	}
	
	void Update () {

		float distance = Vector2.Distance(m_player.transform.position, transform.position);

		bool oldValue = m_tracking;

		m_tracking = distance <= DetectionRadius;

		if (!oldValue && m_tracking) {
			m_audio.PlayOneShot(DetectSound);
		}

		if (m_tracking) {
			Vector2 trackingDir = (m_player.transform.position - transform.position).normalized;
			// The force is 2000 per second scaled by deltaTime, about 33 per frame at 60 fps.
			m_rigidBody.AddForce(trackingDir * 2000f * Time.deltaTime);
		}

		m_animator.Play(m_tracking ? "Mine_target" : "Mine_idle");

	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject == m_player.gameObject) {
			m_player.Kill();
			// Touching the player deals 100 plus the 1 below, enough to destroy a mine at the
			// default 5 health.
			Damage(100);
		}

		Damage(1);
	}

	public void Damage(int _damage) {

		m_audio.PlayOneShot(HitSound);

		Health -= _damage;
		if (Health <= 0) {
			Instantiate(ExplosionPrefab, transform.position + new Vector3(0.5f,0.5f,0), Quaternion.identity);
			Destroy(gameObject);
		}

	}
}
