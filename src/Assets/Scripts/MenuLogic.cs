/*
 * Drives a four-entry vertical menu of Help, Level 1, Level 2 and Quit, indexed 0 to 3. Each
 * frame, unless the help screen is up, up/W and down/S move a clamped index, every option is
 * recolored, and the selector moves to the chosen row's height. Pressing Shoot then acts on the
 * chosen index.
 */
using UnityEngine;

public class MenuLogic : MonoBehaviour {

	public UnityEngine.UI.Text HelpOption;
	public UnityEngine.UI.Text Level1Option;
	public UnityEngine.UI.Text Level2Option;
	public UnityEngine.UI.Text QuitOption;
	public UnityEngine.UI.Image Selector;
	/// <summary>
	/// Index of the highlighted option; it starts at 0, so Help is selected first.
	/// </summary>
	private int m_selectedOption;

	private AudioSource m_audio;
	public AudioClip MenuSound;
	public AudioClip SelectSound;

	public HelpScreenLogic HelpScreen;

	void Start () {
		m_audio = GetComponent<AudioSource>();
		SetOptionActive (HelpOption, m_selectedOption == 0);
		SetOptionActive (Level1Option, m_selectedOption == 1);
		SetOptionActive (Level2Option, m_selectedOption == 2);
		SetOptionActive (QuitOption, m_selectedOption == 3);
	}

	void Update () {

		// Menu input is frozen while help is showing and also until help reports itself dismissed.
		if (HelpScreen.Showing || !HelpScreen.IsDismissed()) {
			return;
		}

		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
			m_selectedOption--;
			m_audio.PlayOneShot(MenuSound);
		}

		if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
			m_selectedOption++;
			m_audio.PlayOneShot(MenuSound);
		}
		
		// Clamps instead of wrapping: pressing up on Help keeps 0, and pressing down on Quit keeps
		// 3.
		m_selectedOption = Mathf.Clamp (m_selectedOption, 0, 3);

		SetOptionActive (HelpOption, m_selectedOption == 0);
		SetOptionActive (Level1Option, m_selectedOption == 1);
		SetOptionActive (Level2Option, m_selectedOption == 2);
		SetOptionActive (QuitOption, m_selectedOption == 3);

		if (Input.GetButtonDown ("Shoot")) {
			SelectCurrentOption();
		}
	}

	void SelectCurrentOption() {
		if (m_selectedOption == 0) {
			HelpScreen.Show();
			m_audio.PlayOneShot(SelectSound);
		} else if (m_selectedOption == 1) {
			Application.LoadLevel("Level1");
			m_audio.PlayOneShot(SelectSound);
		} else if (m_selectedOption == 2) {
			Application.LoadLevel("Level2");
			m_audio.PlayOneShot(SelectSound);
		} else if (m_selectedOption == 3) {
			m_audio.PlayOneShot(SelectSound);
			Application.Quit();
		}
	}

	void SetOptionActive(UnityEngine.UI.Text _option, bool _active) {
		if (_active) {
			// Only the vertical position follows the option; x is kept and z is set to 0.
			Selector.transform.position = new Vector3(Selector.transform.position.x,
			                                          _option.transform.position.y,
			                                          0f);
			_option.color = Color.yellow;
		} else {
			_option.color = Color.cyan;
		}
	}
}
