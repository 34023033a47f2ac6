/*
 * Shows why the game ended and leaves for SceneToLeaveTo on input. Start reads the end state from
 * the scene's GameStatusLogic, destroys that component, and writes the matching message into the
 * UI Text of the "Reason Text" object.
 */
using UnityEngine;

public class LeaveOrWhatever : MonoBehaviour {

	public string SceneToLeaveTo;

	private GameObject m_reasonText;
	private GameStatusLogic m_gameState;

	void Start () {
		m_reasonText = GameObject.Find ("Reason Text");

		m_gameState = FindObjectOfType<GameStatusLogic> ();
		GameStatusLogic.EndGameStateType state = m_gameState.EndGameState;
		Destroy(m_gameState);

		m_reasonText.GetComponent<UnityEngine.UI.Text>().text = GetTextForState(state);
	}

	string GetTextForState(GameStatusLogic.EndGameStateType _state) {
		switch (_state) {
		case GameStatusLogic.EndGameStateType.Quit:
			return "You fled in terror, dooming the bakery forever!";
		case GameStatusLogic.EndGameStateType.Victory:
			return "Excellent work! But can you beat the second wave?";
		case GameStatusLogic.EndGameStateType.Victory2:
			return "You are a Jam Master!";
		case GameStatusLogic.EndGameStateType.Failed_DiedWhileEscaping:
			return "You were caught in the explosion of the airship.";
		case GameStatusLogic.EndGameStateType.Failed_BakeryDestroyed:
			return "The bakery was reduced to rubble. ";
		}
		// Any state without a case leaves the message empty.
		return string.Empty;
	}

	void Update() {

		// Input is ignored for the first two seconds, since GetButton also fires while Shoot is
		// only held, such as when it is still down from play.
		if (Time.timeSinceLevelLoad > 2f)
		if (Input.anyKeyDown || Input.GetButton ("Shoot")) {
			Application.LoadLevel (SceneToLeaveTo);
		}

	}
}
