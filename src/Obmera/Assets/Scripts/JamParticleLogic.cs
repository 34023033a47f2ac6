/*
 * A jam projectile whose scale follows the red channel of the ScaleLifetime gradient over Lifetime
 * seconds, multiplied by its starting x scale; it is destroyed when Lifetime ends. On collision it
 * deals 1 damage to turrets, gears, mines or the core, and it destroys enemy bullets, spawning
 * sparks and a splat.
 */
using UnityEngine;

public class JamParticleLogic : MonoBehaviour
{
	public Gradient ScaleLifetime;
	public float Lifetime = 3f;
	public GameObject SplatPrefab;
	public GameObject SparksPrefab;

	private float m_time;
	private float m_scale;

	void Start () {
		// The prefab's scale is stored before SetScale(0) overwrites it, so it can serve as the
		// multiplier.
		m_scale = transform.localScale.x;
		SetScale (0);
	}

	void SetScale (float _t) {
		var colour = ScaleLifetime.Evaluate (_t);
		var scale = colour.r;
		transform.localScale = Vector3.one * scale * m_scale;
	}
	
	void Update ()
	{
		m_time += Time.deltaTime;
		SetScale (m_time / Lifetime);

		if (m_time >= Lifetime) {
			Destroy (gameObject);
		}
	}

	void OnCollisionEnter2D (Collision2D _collision2D)
	{
		Collider2D collider = _collision2D.collider;
		var turret = collider.GetComponent<GroundTurretLogic> ();
		if (turret != null)
		{
			turret.Damage (1);
			Instantiate (SparksPrefab, turret.transform.position + new Vector3(0.5f, 0.5f), transform.rotation);
			DestroyWithSplat();
		}
		var gears = collider.GetComponent<GearsLogic> ();
		if (gears != null)
		{
			gears.Damage (1);
			Instantiate (SparksPrefab, gears.transform.position + new Vector3(0.5f, 0.5f), transform.rotation);
			DestroyWithSplat();
		}

		var mine = collider.GetComponent<MineLogic>();
		if (mine != null) {
			mine.Damage(1);
			Instantiate(SparksPrefab, mine.transform.position, transform.rotation);
			DestroyWithSplat();
		}

		// The core is recognised by the collider's object name, and the damage goes to the
		// CoreLogic on a parent.
		bool isCoreGears = collider.name == "CoreGears";
		if (isCoreGears)
		{
			CoreLogic core = collider.transform.GetComponentInParent<CoreLogic>();
			Instantiate (SparksPrefab, collider.transform.position, transform.rotation);
			core.Damage (1);
			DestroyWithSplat ();
		}

		var bullet = collider.GetComponent<EnemyBulletLogic>();
		if (bullet) {
			bullet.DestroyWithPulse();
			DestroyWithSplat();
		}
	}

	private void DestroyWithSplat ()
	{
		Instantiate (SplatPrefab, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
