using UnityEngine;
using UnityEngine.UI;

public class DifficultyButton : MonoBehaviour {
    public int difficulty;

    private Text t;

	// Use this for initialization
	void Start () {
        t = GetComponent<Text>();
        t.color = new Vector4(1, 1, 1, 0.6f);
	}

    void OnMouseOver()
    {
        t.color = new Vector4(1, 1, 1, 1);
    }

    void OnMouseExit()
    {
        t.color = new Vector4(1, 1, 1, 0.6f);
    }


    void OnMouseDown()
    {
        transform.parent.BroadcastMessage("questionAnswered", difficulty);
    }
}
