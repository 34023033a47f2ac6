/*
 * Keeps the level flag and the run's outcome on an object that survives scene loads, so end
 * screens can read them.
 */
using UnityEngine;

public class GameStatusLogic : MonoBehaviour
{
	public enum EndGameStateType
	{
		Quit,
		Victory,
		Victory2,
		Failed_BakeryDestroyed,
		Failed_DiedWhileEscaping
	}

	public bool IsLevel2;
	public EndGameStateType EndGameState;

	void Start () {
		DontDestroyOnLoad (this);
	}
}
