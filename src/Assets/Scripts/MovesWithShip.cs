/*
 * Parents the object to the airship while its position lies inside the ship, so it rides along,
 * and unparents it once outside.
 */
using UnityEngine;

public class MovesWithShip : MonoBehaviour {

	private AirshipMovement m_ship;
	private bool m_inside;


	private CoreLogic m_core;
	private ObmeraController m_player;

	// Use this for initialization
	void Start () {
		m_ship = FindObjectOfType<AirshipMovement>();
		m_inside = false;

		m_core = FindObjectOfType<CoreLogic>();
		m_player = FindObjectOfType<ObmeraController> ();
	}
	
	// Update is called once per frame
	void Update () {

		// While the core detonates and the player respawns, parenting is left as it is.
		if (m_core.IsDetonating && m_player.IsRespawning) {
			return;
	}

		if (!m_inside && m_ship.Contained(transform.position)) {
			transform.parent = m_ship.transform;
			m_inside = true;
		} else if (m_inside && !m_ship.Contained(transform.position)) {
			transform.parent = null;
			m_inside = false;
		}

	}

	/// <summary>
	/// Lets the next Update re-parent to the ship if the position is contained.
	/// </summary>
	public void Reset() {
		m_inside = false;
	}
}
