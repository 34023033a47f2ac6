/*
 * Drives the player each frame: reads movement, aim, jump, shoot, restart and quit input, sets the
 * Rigidbody2D velocity directly, and reports state to the Animator. Floor contact comes from two
 * short downward raycasts, and a floor collider carrying BeltLogic adds its Speed to horizontal
 * motion unless CoreLogic is detonating. Kill puts the player in a respawn state; Update then
 * holds the body off-screen, counts two seconds only while the core is not detonating, and drops
 * the player onto whatever lies below a point near the AirshipMovement object. Kill also calls
 * MusicLogic.Respawn to restart its filter sweep.
 */
using UnityEngine;

public class ObmeraController : MonoBehaviour {

	public Transform GroundSensorLeft;
	public Transform GroundSensorRight;
	public Transform CeilingSensorLeft;
	public Transform CeilingSensorRight;

	public Transform WallSensorRight1;
	public Transform WallSensorRight2;
	public Transform WallSensorLeft1;
	public Transform WallSensorLeft2;

	public Transform GunArm;
	public Transform JamSpawnPoint;

	public GameObject JamProjectile;

	public GameObject ExplosionPrefab;
	public GameObject RespawnFXPRefab;

	private float m_horizontalSpeed;
	private float m_verticalSpeed;

	private bool m_onFloor;

	/// <summary>
	/// Smoothed arm angle in degrees and its SmoothDampAngle velocity, both carried between frames.
	/// </summary>
	private float m_currentGunArmAngle;
	private float m_currentGunArmAngleV;

	/// <summary>
	/// Seconds until the next shot may fire; counts down to 0.
	/// </summary>
	private float m_reloadTime;

	private Animator m_animator;

	private Rigidbody2D m_rigidBody;

    public AudioClip JumpSound;
    public AudioClip LandSound;
    public AudioClip DieSound;
    public AudioClip RespawnSound;
    private AudioSource m_audio;
    private AudioSource m_jamAudio;

	public bool IsRespawning;
	private float m_respawnTimer;
	private CoreLogic m_core;

	public bool ControlEnabled;

	private Camera m_mainCamera;

	// Use this for initialization
	void Start () {
		m_animator = GetComponent<Animator> ();
		m_currentGunArmAngle = 0f;
		m_currentGunArmAngleV = 0f;
		m_rigidBody = GetComponent<Rigidbody2D>();
		IsRespawning = false;

		m_core = FindObjectOfType<CoreLogic>();

		m_audio = GetComponent<AudioSource>();

		m_jamAudio = GunArm.GetComponent<AudioSource> ();

		m_mainCamera = FindObjectOfType<CameraTracker>().GetComponent<Camera> ();
	}

	void OnDrawGizmos() {
		Vector3 worldMousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Gizmos.DrawLine (GunArm.position, worldMousePos);
	}

	// Update is called once per frame
	void Update () {

		// With control disabled nothing runs, not even the respawn countdown.
		if (!ControlEnabled) {
			return;
		}

		// While respawning, the body is parked at (-100,-100,-100) every frame; during detonation
		// the timer is frozen and SpeedUpCountdown is set instead, so the player stays away until
		// detonation ends.
		if (IsRespawning) {
			transform.position = new Vector3(-100f, -100f, -100f);
			if (!m_core.IsDetonating) {
				m_respawnTimer += Time.deltaTime;
			} else {
				m_core.SpeedUpCountdown = true;
			}
			if (m_respawnTimer >= 2f) {

				m_respawnTimer = 0;
				AirshipMovement ship = FindObjectOfType<AirshipMovement>();
				// The ray starts 10 left of and 100 above the ship and reaches 200 down; the
				// player appears 3 units above the first hit, or at (2,5,0) if nothing is hit.
				RaycastHit2D hit = Physics2D.Raycast(ship.transform.position + Vector3.left * 10f + Vector3.up * 100,
				                                    -Vector2.up, 200);
				if (hit) {
					transform.position = hit.point + Vector2.up * 3f;
					IsRespawning = false;
				} else {
					transform.position = new Vector3(2f, 5f, 0f);
					IsRespawning = false;
				}

				m_audio.PlayOneShot(RespawnSound);

				Instantiate(RespawnFXPRefab, transform.position, Quaternion.identity);
				
			}

			// Returning skips input and physics for the whole respawn period, including the frame
			// the player reappears.
			return;
		}

		// Read input
		if (Input.GetAxis("Horizontal") > 0f) {
			m_horizontalSpeed = 5;
		} else if (Input.GetAxis("Horizontal") < 0f) {
			m_horizontalSpeed = -5;
		} else {
			m_horizontalSpeed = 0;
		}

		if (Input.GetKeyDown(KeyCode.R)) {
			Kill();
			return;
		} else if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape records a Quit end state before loading the Gameover scene.
			GameStatusLogic g = FindObjectOfType<GameStatusLogic>();
			g.EndGameState = GameStatusLogic.EndGameStateType.Quit;
			Application.LoadLevel("Gameover");
			return;
		}

		// Facing is read from localScale.x, which the turn logic below sets to exactly 1 or -1.
		bool isFacingLeft = transform.localScale.x == -1f;

		// If both aim axes are zero, the mouse offset from screen centre is used instead: mouse
		// (1200,300) on a 1920x1080 screen gives (240,-240), aiming down-right.
		Vector2 joystickInput = Input.GetAxis("Aim X") * Vector2.right + Input.GetAxis("Aim Y") * Vector2.up;
		if (joystickInput.magnitude == 0f) {
			float centerY = Screen.height / 2f;
			float centerX = Screen.width / 2f;
            Debug.Log(Input.mousePosition);
			joystickInput = new Vector2(Input.mousePosition.x - centerX, Input.mousePosition.y - centerY);
		}

		// Move gun arm
		float desiredAngle = 0f;
		if (joystickInput.magnitude > 0) {
			joystickInput.Normalize();
			float angle = Mathf.Atan2(joystickInput.y, joystickInput.x);
			// Atan2 measures from +x and is shifted by 90 degrees; facing left mirrors it, so
			// aiming straight right gives 90 facing right and -90 facing left.
			desiredAngle = isFacingLeft ? -Mathf.Rad2Deg * angle -90f : Mathf.Rad2Deg * angle + 90f;
			// Smooth angle
			m_currentGunArmAngle = Mathf.SmoothDampAngle(m_currentGunArmAngle,			// Current angle
			                                           desiredAngle,					// Target angle
			                                           ref m_currentGunArmAngleV,		// Current velocity
			                                           Time.deltaTime,					// Delta time
			                                           720f);							// Max speed (degrees/second)
			GunArm.transform.rotation = Quaternion.Euler(0f,0f,m_currentGunArmAngle);
		}

		// Collision and floor
		int layerMask = 1;

		// Left side of body
		RaycastHit2D floorLeft = Physics2D.Raycast((Vector2)GroundSensorLeft.transform.position + Vector2.up * 1f,
		                                           Vector2.up * -1f,
		                                           1,
		                                           layerMask);
		// Right side of body
		RaycastHit2D floorRight = Physics2D.Raycast((Vector2)GroundSensorRight.transform.position + Vector2.up * 1f,
		                                            Vector2.up * -1f,
		                                            1,
		                                            layerMask);
		// The previous state is kept so the landing sound plays only on the frame contact begins.
		bool wasOnFloor = m_onFloor;
		m_onFloor = floorLeft || floorRight;

		

		float beltSpeed = 0f;
		if (m_onFloor) {
			// When both feet are on belts, the left belt's speed wins.
			BeltLogic beltLeft = floorLeft ? floorLeft.collider.GetComponent <BeltLogic>() : null;
			BeltLogic beltRight = floorRight ? floorRight.collider.GetComponent <BeltLogic>() : null;
			if (beltLeft) {
				beltSpeed = beltLeft.Speed;
			} else if (beltRight) {
				beltSpeed = beltRight.Speed;
			}
		}


		if (!wasOnFloor && m_onFloor) {
			m_audio.PlayOneShot(LandSound);
		}

		// Gravity and jump
		if (m_onFloor) {
			m_verticalSpeed = 0;
			// Jumping sets speed 5 and lifts the body 0.1, so next frame's floor rays, which end
			// at the sensors, miss the ground and gravity takes over.
			if (Input.GetButton("Jump")) {
				m_audio.PlayOneShot(JumpSound);
				m_verticalSpeed = 5;
                transform.position += Vector3.up * 0.1f;
			}
		} else {
			// In the air, vertical speed drops by 8 per second, applied through the velocity set
			// below.
			m_verticalSpeed -= 8 * Time.deltaTime;
		}


		// Turning flips localScale.x and negates the stored arm angle to match the mirrored target
		// formula, avoiding a long smoothing swing.
		if (m_horizontalSpeed > 0f) {
			if (transform.localScale.x == -1) {
				transform.localScale = Vector3.one;
				m_currentGunArmAngle = -m_currentGunArmAngle;
			}
		} else if (m_horizontalSpeed < 0f) {
			if (transform.localScale.x == 1) {
				transform.localScale = new Vector3(-1f,1f,1f);
				m_currentGunArmAngle = -m_currentGunArmAngle;
			}
		}

		if (m_core.IsDetonating) {
			beltSpeed = 0f;
		}

		// Belt motion acts twice: a position nudge of 0.1 times its speed here, and its speed
		// added to the velocity below; both are zero while detonating.
		m_rigidBody.position += Vector2.right * beltSpeed * 0.1f;

		m_rigidBody.velocity = new Vector2(m_horizontalSpeed + beltSpeed, m_verticalSpeed);

		if (m_onFloor) {
			// AnimationState: 1 moving on floor, 0 still on floor, 2 rising, 3 falling.
			m_animator.SetInteger("AnimationState", m_horizontalSpeed != 0f ? 1 : 0); // Running
		} else {
			m_animator.SetInteger("AnimationState", m_verticalSpeed > 0f ? 2 : 3); // Jumping
		}

		m_reloadTime = Mathf.Max (0f, m_reloadTime - Time.deltaTime);

		m_jamAudio.mute = !Input.GetButton("Shoot");

        // With a 0.05 s reload, holding Shoot fires at most once per frame and at most about 20
        // shots per second.
        if (Input.GetButton("Shoot") && m_reloadTime <= 0f) {
            var projectile = Instantiate(JamProjectile,
				                            JamSpawnPoint.transform.position,
				                            JamSpawnPoint.transform.rotation) as GameObject;
			// transform.right ignores the parent's negative scale, so its x is flipped when facing
			// left; shots travel at 13.
			projectile.GetComponent<Rigidbody2D>().velocity = isFacingLeft ?
				new Vector2(-JamSpawnPoint.transform.right.x, JamSpawnPoint.transform.right.y) * 13 :
				(Vector2)JamSpawnPoint.transform.right * 13;

			// Recoil subtracts 0.45 times the sine of the spawn point's z rotation; velocity was
			// already set this frame, so it acts next frame, and standing zeroes it.
			m_verticalSpeed -= Mathf.Sin(Mathf.Deg2Rad * JamSpawnPoint.transform.rotation.eulerAngles.z) * 0.45f;

			m_reloadTime = 0.05f;
        }


	}

	/// <summary>
	/// Spawns both effects at the death spot and enters the respawn state that Update handles;
	/// outside detonation it also detaches from any parent and resets MovesWithShip, and either way
	/// restarts the music sweep.
	/// </summary>
	public void Kill() {
		Instantiate (ExplosionPrefab, transform.position, Quaternion.identity);
		Instantiate (RespawnFXPRefab, transform.position, Quaternion.identity);
		IsRespawning = true;

		m_audio.PlayOneShot(DieSound);

		if (m_core.IsDetonating) {
			MusicLogic music = FindObjectOfType<MusicLogic> ();
			music.Respawn();
		} else {
			transform.parent = null;
			GetComponent<MovesWithShip>().Reset();

			MusicLogic music = FindObjectOfType<MusicLogic> ();
			music.Respawn();
		}
	}

	/// <summary>
	/// Plays the landing clip on request, apart from the landing detection in Update.
	/// </summary>
	public void Footstomp() {
		m_audio.PlayOneShot (LandSound);
	}
}
