/*
 * Tracks the player's hearts: health starts at 3 of 6, and each frame the hearts below the health
 * count are shown. Remove-health and add-health messages change the count, blink the affected
 * heart for two seconds and play a sound; dropping below one heart broadcasts onGameOver to the
 * parent.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        parent = transform.parent.gameObject;
        
        health = 3;
        healthMax = 6;
        updateHearts();

        flashTime = 2.0f;
        flashRate = 0.2f;
        // Starting the flash clock one full flashTime in the past means no heart blinks at load.
        flashStart = Time.time - flashTime;
    }
	
	// Update is called once per frame
	void Update () {
        updateHearts();

        flashDelta = Time.time - flashStart;
        if (flashDelta < flashTime)
        {
            // The heart is visible during the first half of each 0.2 s cycle: at 0.25 s, 25 % 20 =
            // 5 < 10 shows it; at 0.33 s, 13 is not below 10, so it is hidden.
            hearts[flashHeart].enabled = ((flashDelta * 100) % (flashRate * 100)) < (flashRate * 50);
        }
	}

    void updateHearts()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].enabled = i < health;
        } 
    }

    void onRemoveHealth()
    {
        flash(health - 1);
        health -= 1;

        if (health < 1)
        {
            parent.BroadcastMessage("onGameOver");
        }

        sfx.clip = hurt;
        sfx.Play();
    }

    void onAddHealth()
    {
        if (health < healthMax)
        {
            flash(health);
            health += 1;
        }

        sfx.clip = heal;
        sfx.Play();
    }

    void flash(int h)
    {
        flashHeart = h;
        flashStart = Time.time;
    }

    void onProblemCorrect()
    {
        sfx.clip = correct;
        sfx.Play();
    }

    public bool isPerfect()
    {
        return health >= healthMax;
    }

    private int health;
    private int healthMax;
    private GameObject parent;

    private float flashTime;
    private float flashStart;
    private float flashDelta;
    private float flashRate;
    private int flashHeart;

    public SpriteRenderer[] hearts;

    public AudioSource sfx;
    public AudioClip hurt;
    public AudioClip heal;
    public AudioClip correct;
}
