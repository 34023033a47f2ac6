/*
 * Plays the story as a sequence of panels: each shows a sprite, plays its narration, may change
 * the music and health, and announces itself with onPanelChange. When the narration ends and no
 * math timer is running, Update moves to the panel's jumpTo, the next index or, after a correct
 * answer, the winIndex. Past the last panel onGameEnd is broadcast once; after onGameOver the next
 * panel load switches to the GameOver scene.
 */
using UnityEngine;

[System.Serializable]
public class PanelController : MonoBehaviour {
    void Start () {
        parent = transform.parent.gameObject;
        pauseForMath = false;
        jumpToWin = false;
        index = 0;

        loadNextPanel();

        gameOver = false;
        gameEnded = false;
	}
	
	void Update () {
        if (!pauseForMath && !audioSource.isPlaying)
        {
            if (!jumpToWin)
            {
                // A jumpTo of 0 means no jump, so panel 4 with jumpTo 0 goes to 5, and with jumpTo
                // 9 goes to 9; panels without audio advance on the next frame.
                index = current.jumpTo > 0 ? current.jumpTo : index + 1;
            }
            else
            {
                index = current.winIndex;
                jumpToWin = false;
            }
            loadNextPanel();
        }
	}

    void loadNextPanel()
    {
        if (index >= storyPanels.Length)
        {
            // Update keeps advancing every frame past the end, so this flag keeps onGameEnd to a
            // single broadcast.
            if (!gameEnded)
            {
                parent.BroadcastMessage("onGameEnd");
                gameEnded = true;
            }
        }
        else
        {
            if (gameOver)
            {
                Application.LoadLevel("GameOver");
            }

            current = storyPanels[index];
            screen.sprite = current.image;
            audioSource.clip = current.audio;
            if (audioSource.clip != null)
                audioSource.Play();

            if (current.changeMusic)
            {
                // A null newSong stops the music instead of swapping it.
                if (!current.newSong)
                {
                    musicSource.Stop();
                }
                else
                {
                    musicSource.clip = current.newSong;
                    musicSource.Play();
                }
            }

            if (current.removeHealth)
            {
                parent.BroadcastMessage("onRemoveHealth");
            }

            if (current.addHealth)
            {
                parent.BroadcastMessage("onAddHealth");
            }

            parent.BroadcastMessage("onPanelChange", current, SendMessageOptions.DontRequireReceiver);
        }
    }

    void onTimerStart()
    {
        pauseForMath = true;
    }
 
    void onTimerStop(bool isCorrect)
    {
        pauseForMath = false;

        if (isCorrect)
        {
            jumpToWin = true;
        }
    }

    public Panel getCurrent()
    {
        return current;
    }

    void onGameOver()
    {
        gameOver = true;
    }

    #region "Content"
    public Panel[] storyPanels;
    public SpriteRenderer screen;
    public AudioSource audioSource;
    public AudioSource musicSource;
    #endregion

    #region "Private Vars"
    private int index;
    private Panel current;
    private GameObject parent;

    private bool pauseForMath;
    private bool jumpToWin;
    private bool gameOver;
    private bool gameEnded;
    #endregion
}
