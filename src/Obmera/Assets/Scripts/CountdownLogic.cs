/*
 * While the core detonates, shows an escape prompt with its remaining seconds on the attached
 * Text, and clears the text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownLogic : MonoBehaviour
{
	private CoreLogic m_core;
	private Text m_text;

	void Start () {
		m_core = FindObjectOfType<CoreLogic> ();
		m_text = GetComponent<Text> ();
	}

	void Update () {
		if (m_core.IsDetonating) {
			m_text.text = string.Format ("Escape to safety!\n{0}", m_core.DetonationSecondsRemaining);
		}
		else {
			m_text.text = string.Empty;
		}
	}
}
