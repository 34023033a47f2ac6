/*
 * Kills the player on contact; Disable swaps the fence for a DisableBlast instance at the same
 * spot.
 */
using UnityEngine;

public class LaserFenceLogic : MonoBehaviour {

	public DisableMechanics DisableBlast;

	public void Disable() {
		Instantiate(DisableBlast, this.transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

    void OnCollisionEnter2D (Collision2D _collision) {
        // Colliders without the player component are ignored.
        ObmeraController player = _collision.gameObject.GetComponent<ObmeraController>();
        if (player != null) {
            player.Kill();
        }
    }
}
