/*
 * Spawned by destroyed gears and by the core, this object scans a square of half-width Radius
 * around itself on its first Update and then destroys itself. Doors and outlet pipes inside are
 * opened, laser fences disabled and gears dealt 100 damage.
 */
using UnityEngine;

public class DisableMechanics : MonoBehaviour
{
	public float Radius = 5f;

	void OnDrawGizmosSelected () {
		Gizmos.DrawWireCube (transform.position, Radius * Vector3.one * 2f);
	}

	public void Update ()
	{
		Collider2D[] colliders = Physics2D.OverlapAreaAll ((Vector2)transform.position + Vector2.one * -Radius,
		                                                   (Vector2)transform.position + Vector2.one * Radius);
		foreach (var collider in colliders) {
			var door = collider.GetComponent<DoorLogic> ();
			if (door != null) {
				Debug.Log ("Hit door...", door);
				door.Open ();
			}

			var gears = collider.GetComponent<GearsLogic> ();
			if (gears != null) {
				Debug.Log ("Hit gears...", gears);
				// 100 exceeds the default gear Health of 20, so this can chain, since each
				// destroyed gear drops another DisableMechanics.
				gears.Damage (100);
			}

			var fence = collider.GetComponent<LaserFenceLogic> ();
			if (fence != null) {
				Debug.Log ("Hit beam...", fence);
				fence.Disable ();
			}

			var outlet = collider.GetComponent<OutletPipeLogic> ();
			if (outlet != null) {
				Debug.Log ("Hit outlet...", outlet);
				outlet.Open ();
			}
		}

		Destroy (gameObject);
	}
}
