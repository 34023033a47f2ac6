/*
 * Runs the core turret as a timer-driven state machine. Idle waits for the player to come within
 * TargetRadius, LockingOn turns toward them for LockOnTime, Charging grows the charge effect for
 * ChargeTime, and Firing shows the beam for BeamTime before returning to Idle. m_currentStateTimer
 * is shared by all states and reset at each transition. When Damage brings Health to zero, the
 * core detonates and the player has DetonationTime to escape. Either ending spawns a Coresplosion
 * at the airship with its outcome, fades the music and parks the machine in End.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CoreLogic : MonoBehaviour
{
	public enum CoreState
	{
		Idle,
		LockingOn,
		Charging,
		Firing,
		Detonating,
		End
	}

	public GameObject ExplosionPrefab;
	public DisableMechanics DisablePrefab;
	public AudioClip SoundCharge;
	public AudioClip SoundFire;
	public AudioClip SoundHit;
	private AudioSource m_audio;

	public bool IsDetonating;
	public Transform Turret;
	public GameObject Gears;
	public SpriteRenderer ChargeFX;
	public SpriteRenderer Beam;
	public Vector2 CoreexplosionOffset;
	public Coresplosion CoresplosionPrefab;

	private float m_currentStateTimer;
	private CoreState m_currentState;
	private ObmeraController m_player;

	/// <summary>
	/// When set, the detonation clock runs four times as fast, because three extra deltaTimes are
	/// added each frame.
	/// </summary>
	public bool SpeedUpCountdown;
	/// <summary>
	/// Starts at zero, so the first random explosion appears on the first detonating frame.
	/// </summary>
	private float m_wildcatSplosionTimer;

	public float TargetRadius = 6f;
	public float LockOnTime = 3f;
	public float ChargeTime = 1f;
	public float BeamTime = 4f;
	public float DetonationTime = 20f;
	public int Health = 50;

	/// <summary>
	/// Rounded up: with DetonationTime 20 and the timer at 17.3, the display shows 3, and it shows
	/// 20 at the start.
	/// </summary>
	public int DetonationSecondsRemaining {
		get {
			return Mathf.CeilToInt (DetonationTime - m_currentStateTimer);
		}
	}

	void Start () {
		m_player = FindObjectOfType<ObmeraController> ();
		m_currentStateTimer = 0;
		m_audio = GetComponent<AudioSource> ();
	}

	void Update () {
		// Only pre-detonation states check AtEnd; FailExplode sets End, so the bakery failure is
		// raised once.
		if (m_currentState < CoreState.Detonating && FindObjectOfType<AirshipMovement> ().AtEnd ()) {
			FailExplode (true);
		}
		switch (m_currentState) {
		case CoreState.Idle:
			UpdateIdleState ();
			break;
		case CoreState.LockingOn:
			UpdateLockingOnState ();
			break;
		case CoreState.Charging:
			UpdateCharging ();
			break;
		case CoreState.Firing:
			UpdateFiring ();
			break;
		case CoreState.Detonating:
			UpdateDetonating ();
			break;
		case CoreState.End:
			break;
		}
	}

	private void UpdateDetonating ()
	{
		m_currentStateTimer += Time.deltaTime;
		if (SpeedUpCountdown) {
			m_currentStateTimer += Time.deltaTime * 3f;
		}

		if (PlayerHasReachedSafety ()) {
			SuccessfulExplode ();
		}

		if (m_currentStateTimer >= DetonationTime) {
			FailExplode ();
		}

		m_wildcatSplosionTimer -= Time.deltaTime;
		// Random blasts come every 0.5 to 2 seconds, up to 10 units from the player on each axis.
		if (m_wildcatSplosionTimer <= 0) {
			m_wildcatSplosionTimer = UnityEngine.Random.Range (0.5f, 2f);
			Vector3 position = m_player.transform.position + new Vector3 (UnityEngine.Random.Range (-10f, 10f), UnityEngine.Random.Range (-10f, 10f), 0);
			Instantiate (ExplosionPrefab, position, Quaternion.identity);
		}
	}

	private void FailExplode (bool _bakeryDestroyed = false)
	{
		var airship = FindObjectOfType<AirshipMovement> ();
		var coresplosion = Instantiate (CoresplosionPrefab, (Vector2)airship.transform.position + CoreexplosionOffset, Quaternion.identity) as Coresplosion;
		coresplosion.Success = false;
		coresplosion.BakeryDestroyed = _bakeryDestroyed;
		m_currentState = CoreState.End;
		var music = FindObjectOfType<MusicLogic> ();
		music.FadeOut ();
	}

	private void SuccessfulExplode ()
	{
		var airship = FindObjectOfType<AirshipMovement> ();
		var coresplosion = Instantiate (CoresplosionPrefab, (Vector2)airship.transform.position + CoreexplosionOffset, Quaternion.identity) as Coresplosion;
		coresplosion.Success = true;
		m_currentState = CoreState.End;
		var music = FindObjectOfType<MusicLogic> ();
		music.FadeOut ();
	}

	/// <summary>
	/// Safety is judged only by the player's transform having no parent.
	/// </summary>
	private bool PlayerHasReachedSafety ()
	{
		return m_player.transform.parent == null;
	}

	private void UpdateIdleState ()
	{
		ChargeFX.enabled = false;
		Beam.enabled = false;

		float distance = Vector2.Distance (transform.position, m_player.transform.position);
		if (distance < TargetRadius) {
			m_currentState = CoreState.LockingOn;
			m_currentStateTimer = 0;
		}
	}

	private void UpdateLockingOnState ()
	{
		m_currentStateTimer += Time.deltaTime;

		float currentAngle = transform.rotation.eulerAngles.z;
		Vector2 direction = (m_player.transform.position - transform.position).normalized;
		float targetAngle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg + 90;
		// Turns at most 50 degrees per second, the short way round; a player due right gives a
		// target of 0+90=90 degrees.
		transform.rotation = Quaternion.Euler (0, 0, Mathf.MoveTowardsAngle (currentAngle, targetAngle, 50f * Time.deltaTime));

		if (m_currentStateTimer >= LockOnTime) {
			m_currentStateTimer = 0;
			m_audio.PlayOneShot (SoundCharge);
			m_currentState = CoreState.Charging;
		}
	}

	private void UpdateCharging ()
	{
		m_currentStateTimer += Time.deltaTime;
		ChargeFX.enabled = true;

		// Scale grows linearly from 0 to 1: half a second into a one-second charge gives half
		// size.
		float scale = m_currentStateTimer / ChargeTime;
		ChargeFX.transform.localScale = new Vector3 (scale * 1f, scale * 1f, 1f);

		if (m_currentStateTimer >= ChargeTime) {
			m_currentStateTimer = 0;
			m_currentState = CoreState.Firing;
			m_audio.PlayOneShot (SoundFire);
			// scale is at least 1 here, so the effect jumps to about 2, which is where Firing's
			// shrink back to 1 begins.
			ChargeFX.transform.localScale = new Vector3 (scale * 1f * 2f, scale * 1f * 2f, 1f);
		}
	}

	private void UpdateFiring ()
	{
		m_currentStateTimer += Time.deltaTime;
		Beam.enabled = true;

		// Width oscillates between 0.4 and 1.2.
		float beamWidth = 0.8f + Mathf.Sin (m_currentStateTimer * 10f) * 0.4f;
		Beam.transform.localScale = new Vector3 (Beam.transform.localScale.x, beamWidth, 1f);

		float t = m_currentStateTimer / BeamTime;
		float chargeScale = Mathf.Lerp (2f, 1f, t);
		ChargeFX.transform.localScale = new Vector3 (chargeScale, chargeScale, 1f);

		if (m_currentStateTimer >= BeamTime) {
			m_currentStateTimer = 0;
			// Back in Idle, range is checked again, so a player still nearby is locked on again at
			// once.
			m_currentState = CoreState.Idle;
		}
	}

	public void Damage (int _damage)
	{
		Health -= _damage;
		m_audio.PlayOneShot (SoundHit);

		// The shared timer resets so the countdown starts at DetonationTime. The beam, charge
		// effect and turret are removed, and a DisableMechanics is dropped at the core.
		if (Health <= 0) {
			m_currentState = CoreState.Detonating;
			m_currentStateTimer = 0;
			IsDetonating = true;
			Instantiate (ExplosionPrefab, transform.position, Quaternion.identity);
			Instantiate (DisablePrefab, transform.position, Quaternion.identity);
			Destroy (Beam.gameObject);
			Destroy (ChargeFX.gameObject);
			Destroy (Turret.gameObject);
			Debug.Log ("Core Destroyed!");
		}
	}
}
