using UnityEngine;
using UnityEngine.UI;

public class RestartButton : MonoBehaviour
{
    public bool toTitle;

    private Text t;

    // Use this for initialization
    void Start()
    {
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
        if (toTitle)
        {
            Application.LoadLevel("title");
        }
        else
        {
            Application.LoadLevel("main");
        }
    }
}
