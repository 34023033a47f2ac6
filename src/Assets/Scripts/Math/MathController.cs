/*
 * Runs the timed arithmetic problem. A timer-start message shows the fields and picks an unused
 * MathPack for the current panel's difficulty, which becomes a MathProblem; each frame the typed
 * answer is parsed and checked, and a match locks the field and broadcasts onProblemCorrect. A
 * timer-stop message hides everything again. The game difficulty comes from a persistent object
 * tagged "diff", defaulting to 1 when none exists, and a difficulty of 0 forces easy packs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MathController : MonoBehaviour {

    #region "Public Vars"
    public Text OK;
    public Text leftField;
    public Text rightField;
    public Image operand;
    public Image equals;
    public InputField answer;
    public InputField dummyFocus;

    public Sprite imgPlus;
    public Sprite imgMinus;
    public Sprite imgTimes;
    public Sprite imgDivide;

    public MathPack[] easy;
    public MathPack[] medium;
    public MathPack[] difficult;
    #endregion

    #region "Private VArs"
    private bool active;
    private bool isCorrect;

    private GameObject parent;

    private int mLeft;
    private int mRight;
    private int mOperand;
    private int mAnswer;

    /// <summary>
    /// There is one flag per pack, kept for the whole scene so a pack chosen once is not picked
    /// again.
    /// </summary>
    private bool[] easyUsed;
    private bool[] mediumUsed;
    private bool[] difficultUsed;

    private MathProblem currentProblem;

    private PanelController PC;

    private int gameDifficulty;
    #endregion

    void Start () {
        parent = transform.parent.gameObject; 
        PC = GetComponent<PanelController>();

        deactivate();

        easyUsed = new bool[easy.Length];
        mediumUsed = new bool[medium.Length];
        difficultUsed = new bool[difficult.Length];

        for (int i = 0; i < easy.Length; i++)
        {
            easyUsed[i] = false;
        }

        for (int i = 0; i < medium.Length; i++)
        {
            mediumUsed[i] = false;
        }

        for (int i = 0; i < difficult.Length; i++)
        {
            difficultUsed[i] = false;
        }

        currentProblem = new MathProblem();

        GameObject diffObj = GameObject.FindGameObjectWithTag("diff");
        gameDifficulty = diffObj != null ? diffObj.GetComponent<DifficultyValue>().difficulty : 1;
    }
	
	void Update () {
	    if (active)
        {
            OK.enabled = isCorrect;
            if (Input.GetKeyDown(KeyCode.M))
            {
                isCorrect = true;
                parent.BroadcastMessage("onProblemCorrect");
            }
            //if the user is actually typing, focus the input field
            if (Input.anyKeyDown && !isCorrect) { 
                // Reselecting and clicking the field on any key press sends keystrokes to the
                // answer even after focus was lost.
                EventSystem.current.SetSelectedGameObject(answer.gameObject, null);
                answer.OnPointerClick(new PointerEventData(EventSystem.current));
            }

            //if the answer field isn't empty
            if (answer.textComponent.text.Length > 0 && !isCorrect)
            {
                // A lone minus sign is skipped because int.Parse would throw on it; for 2 - 5 the
                // frame showing "-" is ignored, and "-3" is then parsed and matches.
                if (!(answer.textComponent.text.Length == 1 && answer.textComponent.text[0] == '-'))
                {
                    // The displayed text component is checked on every frame, so the answer is
                    // accepted as soon as the right digits appear.
                    if (currentProblem.checkAnswer(int.Parse(answer.textComponent.text)))
                    {
                        isCorrect = true;
                        // Disabling the field and moving selection to the dummy field stops
                        // further typing into a solved answer.
                        answer.interactable = false;
                        parent.BroadcastMessage("onProblemCorrect");

                        EventSystem.current.SetSelectedGameObject(dummyFocus.gameObject, null);
                        answer.OnPointerClick(new PointerEventData(EventSystem.current));
                    }
                }
            }
        }
    }

    void activateMath()
    {
        leftField.enabled = true;
        rightField.enabled = true;
        operand.enabled = true;
        answer.enabled = true;
        answer.interactable = true;
        equals.enabled = true;

        active = true;

        EventSystem.current.SetSelectedGameObject(answer.gameObject, null);
        answer.OnPointerClick(new PointerEventData(EventSystem.current));
        answer.text = string.Empty;

        // The math panel is already current here because PanelController sets it before
        // broadcasting onPanelChange, which starts the timer that triggers this call.
        setProblem(PC.getCurrent().difficulty);

        leftField.text = currentProblem.left.ToString();
        rightField.text = currentProblem.right.ToString();
        // Multiplication is the character 'x', matching MathProblem.create; any other character
        // leaves the previous sprite.
        switch (currentProblem.op)
        {
            case '+':
                operand.sprite = imgPlus;
                break;
            case '-':
                operand.sprite = imgMinus;
                break;
            case 'x':
                operand.sprite = imgTimes;
                break;
            case '/':
                operand.sprite = imgDivide;
                break;
        }
    }

    void onTimerStart()
    {
        activateMath();
    }

    void onTimerStop(bool c)
    {
        deactivate();
    }

    void onPanelChange()
    {
        
    }

    void deactivate()
    {
        active = false;
        leftField.enabled = false;
        rightField.enabled = false;
        operand.enabled = false;
        answer.enabled = false;
        // Clearing the displayed answer and resetting isCorrect below lets the next problem start
        // unsolved with the OK mark hidden.
        answer.textComponent.text = string.Empty;
        equals.enabled = false;
        OK.enabled = false;
        isCorrect = false;
    }

    private void setProblem(int d)
    {
        int i;

        int selected = -1;

        // If the chosen game difficulty is 'easy', always display easy mathpacks
        if (gameDifficulty == 0)
          d = 0;

        MathPack[] currentPack;
        bool[] currentUsed;
        // 0 maps to easy, 1 to medium and 2 to difficult; any other value falls back to easy.
        switch (d)
        {
            case 0:
                currentPack = easy;
                currentUsed = easyUsed;
                break;
            case 1:
                currentPack = medium;
                currentUsed = mediumUsed;
                break;
            case 2:
                currentPack = difficult;
                currentUsed = difficultUsed;
                break;
            default:
                currentPack = easy;
                currentUsed = easyUsed;
                break;
        }
        while (selected < 0)
        {
            // Random.Range with integers excludes the upper bound, so i is a valid index; draws
            // repeat until an unused pack turns up, which is then marked used.
            i = Random.Range(0, currentPack.Length);
            if (!currentUsed[i])
            {
                currentUsed[i] = true;
                selected = i;
            }
        }
        MathPack p = currentPack[selected];
        

        currentProblem.create(p.l, p.r, p.op);
    }
}



/// <summary>
/// Holds one problem's operands and operator and its answer, computed once in create so that
/// checkAnswer only compares.
/// </summary>
public class MathProblem
{
    public int left;
    public int right;
    public char op;

    private int answer;

    public MathProblem()
    {
       
    }

    public void create(int l, int r, char o)
    {
        left = l;
        right = r;
        op = o;

        switch (op)
        {
            case '+':
                answer = left + right;
                break;
            case '-':
                answer = left - right;
                break;
            case 'x':
                answer = left * right;
                break;
            case '/':
                // Integer division truncates toward zero, so 7 / 2 expects 3.
                answer = left / right;
                break;
            default:
                Debug.LogError("INVALID OPERAND SPECIFIED");
                break;
        }
    }

    public bool checkAnswer(int n)
    {
        return n == answer;
    }
}

/// <summary>
/// Serializable so the pack arrays can be filled in the Inspector; op uses the same characters that
/// MathProblem.create accepts.
/// </summary>
[System.Serializable]
public struct MathPack
{
    public int l;
    public char op;
    public int r;
}
