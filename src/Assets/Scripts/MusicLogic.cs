/*
 * Sweeps the low-pass cutoff from RespawnFreq to NormalFreq over five seconds after each Respawn,
 * then disables the filter; after FadeOut, volume drops 0.4 per second.
 */
using UnityEngine;

public class MusicLogic : MonoBehaviour {

	public int RespawnFreq;
	public int NormalFreq;

	private float m_respawnTimer;

	private AudioLowPassFilter m_filter;

	private bool m_fadeout;

	private AudioSource m_source;

	void Start () {
		m_filter = GetComponent<AudioLowPassFilter>();
		// Starting at 5 gives t = 1 at once, so no sweep plays before the first Respawn.
		m_respawnTimer = 5f;
		m_fadeout = false;

		m_source = GetComponent<AudioSource> ();
	}
	
	void Update () {

		m_respawnTimer += Time.deltaTime;

		float t = Mathf.Clamp01 (m_respawnTimer / 5f);
		m_filter.cutoffFrequency = Mathf.Lerp (RespawnFreq, NormalFreq, t);

		m_filter.enabled = t != 1f;

		if (m_fadeout) {
			m_source.volume -= Time.deltaTime * 0.4f;
		}
	}

	public void FadeOut() {
		m_fadeout = true;
	}

	public void Respawn() {
		m_filter.cutoffFrequency = RespawnFreq;
		m_respawnTimer = 0f;
	}
}
