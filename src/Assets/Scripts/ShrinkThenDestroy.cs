using UnityEngine;

public class ShrinkThenDestroy : MonoBehaviour {

	private float m_time;
	public float Scale = 1f;
	public float TimeLength = 0.5f;

	// Use this for initialization
	void Start () {
		m_time = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		m_time -= Time.deltaTime / TimeLength;
		transform.localScale = Vector3.one * m_time * Scale;
		if (m_time <= 0f) {
			Destroy (gameObject);
		}
	}
}
