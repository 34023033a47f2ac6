/*
 * Runs a timed intro question. After 0.3 s and 2 s the two prompts appear with a low-pitched beep,
 * and at 3 s the three answer texts and their colliders become active. questionAnswered takes the
 * chosen difficulty, keeps only the matching answer visible in white, turns off the answer
 * colliders, and writes the value into the DifficultyValue component on difficultyStorage. One
 * second later Update loads the "Main" scene, and the DifficultyValue object survives that load
 * because it calls DontDestroyOnLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionController : MonoBehaviour
{
    public Text prompt1;
    public Text prompt2;
    public Text yes;
    public Text sortOf;
    public Text no;

    public AudioSource beep;

    public GameObject difficultyStorage;

    private float startTime;
    private float timeDelta;
    private float answerDelta;
    private float answerTime;
    private float answerStart;
    private float msg1Time;
    private float msg2Time;
    private float questionTime;
    private bool questionAsked;
    private bool answered;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        timeDelta = Time.time - startTime;

        msg1Time = 0.3f;
        msg2Time = 2.0f;
        questionTime = 3.0f;
        answerTime = 1.0f;

        prompt1.enabled = false;
        prompt2.enabled = false;
        yes.enabled = false;
        yes.GetComponent<BoxCollider2D>().enabled = false;
        sortOf.enabled = false;
        sortOf.GetComponent<BoxCollider2D>().enabled = false;
        no.enabled = false;
        no.GetComponent<BoxCollider2D>().enabled = false;

        questionAsked = false;

        beep.pitch = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        timeDelta = Time.time - startTime;
        // Each reveal checks its own enabled flag, so it fires and beeps only once.
        if (timeDelta > msg1Time && !prompt1.enabled)
        {
            prompt1.enabled = true;
            beep.Play();
        }

        if (timeDelta > msg2Time && !prompt2.enabled)
        {
            prompt2.enabled = true;
            beep.Play();
        }

        if (timeDelta > questionTime && !questionAsked)
        {
            yes.enabled = true;
            sortOf.enabled = true;
            no.enabled = true;
            yes.GetComponent<BoxCollider2D>().enabled = true;
            sortOf.GetComponent<BoxCollider2D>().enabled = true;
            no.GetComponent<BoxCollider2D>().enabled = true;
            questionAsked = true;
        }

        // answerStart is set in questionAnswered; with answerTime 1.0, an answer at t=5 s loads
        // Main once Time.time passes 6 s.
        if (answered)
        {
            answerDelta = Time.time - answerStart;

            if (answerDelta > answerTime)
            {
                Application.LoadLevel("Main");
            }
        }
    }

    /// <summary>
    /// 0 keeps only "no" visible, 1 keeps "sortOf", and any other value such as 2 keeps "yes"; the
    /// kept text is set to opaque white and the other two are hidden.
    /// </summary>
    void questionAnswered(int difficulty)
    {
        beep.pitch = 1.0f;
        beep.Play();

        Vector4 v = new Vector4(1, 1, 1, 1);
        if (difficulty == 0)
        {
            yes.enabled = false;
            sortOf.enabled = false;
            no.GetComponent<BoxCollider2D>().enabled = false;
            no.color = v;
        }
        else if (difficulty == 1)
        {
            yes.enabled = false;
            no.enabled = false;
            sortOf.GetComponent<BoxCollider2D>().enabled = false;
            sortOf.color = v;
        }
        else
        {
            no.enabled = false;
            sortOf.enabled = false;
            yes.GetComponent<BoxCollider2D>().enabled = false;
            yes.color = v;
        }

        
        // All three colliders are disabled whichever branch ran, so no answer collider stays
        // active.
        no.GetComponent<BoxCollider2D>().enabled = false;
        yes.GetComponent<BoxCollider2D>().enabled = false;
        sortOf.GetComponent<BoxCollider2D>().enabled = false;

        answerStart = Time.time;
        answerDelta = Time.time - answerStart;
        answered = true;

        difficultyStorage.GetComponent<DifficultyValue>().difficulty = difficulty;
    }
}
