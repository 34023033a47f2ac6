/*
 * Text label that brightens from 60% to full opacity while hovered and, when clicked, broadcasts
 * questionAnswered with its difficulty to its parent and all the parent's children.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyButton : MonoBehaviour {
    public int difficulty;

    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        text.color = new Vector4(1, 1, 1, 0.6f);
	}

    void OnMouseOver()
    {
        text.color = new Vector4(1, 1, 1, 1);
    }

    void OnMouseExit()
    {
        text.color = new Vector4(1, 1, 1, 0.6f);
    }


    void OnMouseDown()
    {
        transform.parent.BroadcastMessage("questionAnswered", difficulty);
    }
}
