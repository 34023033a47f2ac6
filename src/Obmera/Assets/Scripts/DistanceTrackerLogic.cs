/*
 * Places the airship icon on a 212-unit HUD track from -106 to 106, using the airship's x over
 * Distance; for example, x=128 of 256 puts it at 0.
 */
using UnityEngine;

public class DistanceTrackerLogic : MonoBehaviour
{
	public RectTransform AirshipIcon;
	public RectTransform BakeryIcon;

	private AirshipMovement m_airShip;

	public float Distance = 256f;

	void Start () {
		m_airShip = FindObjectOfType<AirshipMovement> ();
	}

	void Update () {
		float x = m_airShip.transform.position.x;
		float progress = x / Distance;
		AirshipIcon.localPosition = new Vector3 (-106f + progress * 212f, AirshipIcon.localPosition.y, 0);
	}
}
