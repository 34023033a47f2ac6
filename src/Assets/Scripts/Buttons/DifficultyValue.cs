using UnityEngine;

public class DifficultyValue : MonoBehaviour
{
    public int difficulty;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.transform.gameObject);
	}
}
