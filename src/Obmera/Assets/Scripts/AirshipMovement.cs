/*
 * Drives the airship left at Speed units per second and answers position queries about it. Its box
 * has its bottom-left corner at the transform position and spans AirshipWidth by AirshipHeight;
 * the gizmo outline draws this box and Contained tests against it. CloseToEnd and AtEnd compare x
 * against fixed thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirshipMovement : MonoBehaviour
{
	private CoreLogic m_core;

	public float Speed = 1f;
	public int AirshipWidth = 64;
	public int AirshipHeight = 32;

	void Start ()
	{	
		m_core = FindObjectOfType<CoreLogic> ();
	}

	void Update () {
		// Drift stops once the core is detonating.
		if (!m_core.IsDetonating) {
			transform.position = transform.position + (Vector3)Vector2.left * Speed * Time.deltaTime;
		}
	}

	void OnDrawGizmos () {
		Vector3 p1 = transform.position;			
		Vector3 p2 = transform.position + ((Vector3)Vector2.right * AirshipWidth);
		Vector3 p3 = new Vector3 (transform.position.x + AirshipWidth, transform.position.y + AirshipHeight);
		Vector3 p4 = transform.position + ((Vector3)Vector2.up * AirshipHeight);
		
		Gizmos.DrawLine (p1, p2);
		Gizmos.DrawLine (p2, p3);
		Gizmos.DrawLine (p3, p4);
		Gizmos.DrawLine (p4, p1);
	}

	/// <summary>
	/// Bounds are inclusive: with x at 100 and width 64, a point at x=164 still counts as inside.
	/// </summary>
	public bool Contained (Vector3 _position) {
		if (_position.x >= transform.position.x) {
			if (_position.y >= transform.position.y) {
				if (_position.x <= transform.position.x + AirshipWidth) {
					if (_position.y <= transform.position.y + AirshipHeight) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public bool CloseToEnd () {
		return transform.position.x < 30;
	}


	public bool AtEnd () {
		return transform.position.x < 10;
	}
}
