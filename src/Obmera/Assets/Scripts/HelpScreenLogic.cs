/*
 * Slides the help panel toward the origin while Showing and toward y=-15 otherwise, moving one
 * unit per frame. A key press dismisses it only after it has shown for two seconds, and
 * IsDismissed becomes true once it passes y=-12.
 */
using UnityEngine;

public class HelpScreenLogic : MonoBehaviour
{
	public bool Showing;

	private float m_showTime;

	public bool IsDismissed ()
	{
		return transform.position.y <= -12;
	}

	public void Show ()
	{
		m_showTime = 0;
		Showing = true;
	}

	public void Dismiss ()
	{
		Showing = false;
	}

	void Update ()
	{
		if (Showing) {
			m_showTime += Time.deltaTime;
			if (Input.anyKeyDown && m_showTime > 2) {
				Dismiss ();
			}
			transform.position = Vector2.MoveTowards (transform.position, Vector2.zero, 1f);
		}
		else {
			transform.position = Vector2.MoveTowards (transform.position, new Vector2(0, -15), 1f);
		}
	}
}
