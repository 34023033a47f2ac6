/*
 * Draws the countdown for a math panel as a pie and reports its outcome. onPanelChange scales the
 * panel's mathTime by game difficulty and starts the timer, which broadcasts onTimerStart;
 * onProblemCorrect records success, and when time runs out onTimerStop carries that result to the
 * listeners. The result resets on every panel change.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {

    public SpriteRenderer leftPie;
    public SpriteRenderer rightPie;
    public SpriteRenderer blackPie;

    private float timerMax;
    private float timerStart;
    private float timeDelta;
    private float percentage;
    private bool isRunning;
    private bool problemCorrect;
    private GameObject parent;
    private int gameDifficulty;

	// Use this for initialization
	void Start () {
        parent = transform.parent.gameObject;

        isRunning = false;

        leftPie.enabled = false;
        rightPie.enabled = false;
        blackPie.enabled = false;

        problemCorrect = false;

        GameObject diffObj = GameObject.FindGameObjectWithTag("diff");
        gameDifficulty = diffObj != null ? diffObj.GetComponent<DifficultyValue>().difficulty : 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (isRunning) {
            timeDelta = Time.time - timerStart;
            percentage = timeDelta / timerMax;

            // In the second half the black half covers the right side while the left half turns;
            // with timerMax 10 and 7.5 s elapsed, angle = 2.5 / 5 * 180 = 90.
            if (percentage >= 0.5f)
            {
                leftPie.enabled = true;
                blackPie.enabled = true;
                rightPie.enabled = false;

                float angle = ((timeDelta - (timerMax / 2)) / (timerMax / 2)) * 180;
                leftPie.transform.eulerAngles = new Vector3(0,0,-angle);
            } else
            {
                leftPie.enabled = true;
                rightPie.enabled = true;
                blackPie.enabled = false;

                // In the first half the right half turns from 0 to 180 degrees over timerMax / 2
                // while the left half stays fixed.
                float angle = ((timeDelta) / (timerMax / 2)) * 180;
                rightPie.transform.eulerAngles = new Vector3(0, 0, -angle);
                leftPie.transform.eulerAngles = new Vector3(0, 0, 0);
            } 
            
            if (percentage >= 1.0f)
            {
                leftPie.enabled = false;
                rightPie.enabled = false;
                blackPie.enabled = false;
                isRunning = false;
                // RequireReceiver logs an error if nothing in the parent's hierarchy handles
                // onTimerStop.
                parent.BroadcastMessage("onTimerStop", problemCorrect, SendMessageOptions.RequireReceiver);
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                timerMax = 0.1f;
            }
        }
 
    }

    public void startTimer(float t)
    {
        timerMax = t;
        timerStart = Time.time;
        timeDelta = 0;
        isRunning = true;
        parent.BroadcastMessage("onTimerStart");
    }

    void onPanelChange(Panel p)
    {
        if (p.isMathProblem)
        {
        
            float secs = p.mathTime;
        
            // In a hard game, easy panels get a fixed 2 s, medium panels 70% and difficult panels
            // 80% of mathTime, so 10 s on a medium panel becomes 7 s.
            if (gameDifficulty == 2){
                if (p.difficulty == 0)
                {
                    secs = 2.0f;
                }
                else if (p.difficulty == 1)
                {
                    secs *= 0.7f;
                }
                else
                {
                    secs *= 0.8f;
                }
            }

            // In an easy game, difficult panels get 2.5 s, medium panels 5 s and easy panels keep
            // mathTime; game difficulty 1 uses mathTime unchanged.
            if (gameDifficulty == 0)
            {
                if (p.difficulty == 2){
                    secs = 2.5f;
                }
                else if(p.difficulty == 1)
                {
                    secs = 5.0f;
                }
            }
        
            startTimer(secs);
        }

        problemCorrect = false;
    }

    void onProblemCorrect()
    {
        problemCorrect = true;
    }
}
