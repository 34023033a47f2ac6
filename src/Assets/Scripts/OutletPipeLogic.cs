/*
 * Open spawns one splatter effect, randomly rotated and offset, as a child of the pipe; Activated
 * makes later calls do nothing.
 */
using UnityEngine;

public class OutletPipeLogic : MonoBehaviour {

	public GameObject SplatteryPrefab;

	public bool Activated;

	public void Open() {
		if (!Activated) {
			Activated = true;
			var go = Instantiate(SplatteryPrefab, transform.position + new Vector3 (0.5f, 0.5f, 0f),
				Quaternion.Euler(0f,0f,Random.Range(0f,360f))) as GameObject;
			go.transform.parent = transform;
		}
	}

}
