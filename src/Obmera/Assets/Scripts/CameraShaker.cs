/*
 * On start, sets the camera tracker's noise to ShakeAmount, which the tracker then decays.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
	private CameraTracker m_camera;

	public float ShakeAmount = 1f;

	void Start () {
		m_camera = FindObjectOfType<CameraTracker> ();
		m_camera.NoiseAmount = ShakeAmount;
	}
}
