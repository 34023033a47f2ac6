/*
 * Plays two beep sounds on request; the second also gives control to the player by setting
 * ControlEnabled.
 */
using UnityEngine;

public class IntroBeeps : MonoBehaviour
{
	public AudioClip Beep1;
	public AudioClip Beep2;

	private AudioSource m_audio;
	private ObmeraController m_player;

	void Start () {
		m_audio = GetComponent<AudioSource> ();
		m_player = FindObjectOfType<ObmeraController> ();
	}

	public void PlayBeep1 () {
		m_audio.PlayOneShot (Beep1);
	}

	public void PlayBeep2 () {
		m_audio.PlayOneShot (Beep2);
		m_player.ControlEnabled = true;
	}
}
