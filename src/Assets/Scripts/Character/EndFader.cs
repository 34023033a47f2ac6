/*
 * Fades a black end sprite in once onGameEnd runs, and, when the HealthController on the same
 * object reports a perfect run, fades a perfect sprite in with it.
 */
using UnityEngine;

public class EndFader : MonoBehaviour {

	// Use this for initialization
	void Start () {
        end.enabled = false;
        perfect.enabled = false;
        fadeTime = 6.0f;
	}
	
	// Update is called once per frame
	void Update () {
        if (end.enabled)
        {
            timeDelta = Time.time - fadeStart;
            // Alpha grows linearly and clamps at 1; with fadeTime 6, three seconds after onGameEnd
            // gives alpha 0.5.
            float currentAlpha = Mathf.Min(timeDelta / fadeTime, 1.0f);

            Vector4 v = new Vector4(0, 0, 0, currentAlpha);

            end.color = v;
            if (perfect.enabled)
              perfect.color = v;
            
        }
	}

    void onGameEnd()
    {
        end.enabled = true;

        Vector4 v = new Vector4(0, 0, 0, 0);
        end.color = v;

        fadeStart = Time.time;
        if (GetComponent<HealthController>().isPerfect())
        {
            perfect.enabled = true;
            perfect.color = v;
        }
    }

    public SpriteRenderer end;
    public SpriteRenderer perfect;
    private float fadeTime;
    private float timeDelta;

    private float fadeStart;
}
