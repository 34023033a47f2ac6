/*
 * While its sprite is visible, sweeps a 0.8 by 0.8 box from BeamStart to BeamEnd each frame and
 * kills the first player found among the hits.
 */
using UnityEngine;

public class CoreBeamLogic : MonoBehaviour
{
	private SpriteRenderer m_spriteRenderer;

	public Transform BeamStart;
	public Transform BeamEnd;

	void Start () {
		m_spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		if (!m_spriteRenderer.enabled) {
			return;
		}

		Vector3 direction = BeamEnd.transform.position - BeamStart.transform.position;
		Vector3 offsetAxis = (BeamEnd.transform.position - BeamStart.transform.position).normalized;
		// The box is rotated to the beam direction, using the same +90 offset that CoreLogic uses
		// when aiming.
		float angle = Mathf.Atan2 (offsetAxis.y, offsetAxis.x) * Mathf.Rad2Deg + 90;

		RaycastHit2D[] hits = Physics2D.BoxCastAll (BeamStart.transform.position, new Vector2 (0.8f, 0.8f), angle, offsetAxis, direction.magnitude);
		foreach (var hit in hits) {
			var player = hit.collider.GetComponent<ObmeraController> ();
			if (player != null) {
				player.Kill ();
				// Break makes Kill run at most once per frame, even if several hits belong to the
				// player.
				break;
			}
		}
	}
}
