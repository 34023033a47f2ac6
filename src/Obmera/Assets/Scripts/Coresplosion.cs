/*
 * Plays the end-of-run explosion, records the outcome on GameStatusLogic, then loads an end scene.
 * On success it runs phases driven by m_time, which resets at each phase change. First a quick
 * burst grows the explosion and slows game time, then a slower growth reaches EndScale, then
 * IsLevel2 chooses Victory or Victory2. On failure it holds EndScale for InitialBurstTime, records
 * which failure happened and loads the Gameover scene.
 */
using UnityEngine;

public class Coresplosion : MonoBehaviour
{
	private float m_time;
	private int m_phase;

	public bool Success;
	public bool BakeryDestroyed;

	private GameStatusLogic m_statusLogic;

	public float StartScale = 1f;
	public float StartSlowScale = 15f;
	public float EndScale = 25f;
	public float SlowTimeAmount = 0.5f;
	public float InitialBurstTime = 0.2f;
	public float SlowTimePhase = 0.5f;
	public float SlowTimeGrow = 4f;

	void Start () {
		m_time = 0;
		m_phase = 0;
		m_statusLogic = FindObjectOfType<GameStatusLogic> ();
	}

	void Update ()
	{
		m_time += Time.deltaTime;

		if (Success) {
			if (m_phase == 0) {
				float t = Mathf.Clamp01 (m_time / InitialBurstTime);
				transform.localScale = Vector3.Lerp (Vector3.one * StartScale, Vector3.one * StartSlowScale, t);
				// Phase 1 times itself with deltaTime, so it runs in this slowed time; timeScale
				// is set back to 1 just before the scene loads.
				Time.timeScale = Mathf.Lerp (1f, SlowTimeAmount, t);
				if (t >= 1f) {
					m_phase = 1;
					m_time = 0;
				}
			}

			if (m_phase == 1) {
				float t = Mathf.Clamp01 (m_time / SlowTimeGrow);
				transform.localScale = Vector3.Lerp (Vector3.one * StartSlowScale, Vector3.one * EndScale, t);
				if (t >= 1f) {
					m_phase = 2;
					m_time = 0;
				}
			}

			if (m_phase == 2) {
				m_statusLogic.EndGameState = m_statusLogic.IsLevel2
					? GameStatusLogic.EndGameStateType.Victory2
					: GameStatusLogic.EndGameStateType.Victory;
				Time.timeScale = 1f;
				Application.LoadLevel ("Victory");
			}
		}
		else {
			float t = Mathf.Clamp01 (m_time / InitialBurstTime);
			transform.localScale = Vector3.Lerp (Vector3.one * EndScale, Vector3.one * EndScale, t);
			if (t == 1f) {
				m_statusLogic.EndGameState = BakeryDestroyed
					? GameStatusLogic.EndGameStateType.Failed_BakeryDestroyed
					: GameStatusLogic.EndGameStateType.Failed_DiedWhileEscaping;
				Application.LoadLevel ("Gameover");
			}
		}
	}
}
