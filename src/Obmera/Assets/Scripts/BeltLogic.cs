/*
 * Holds a tunable Speed value for a belt and has no behaviour of its own.
 */
using UnityEngine;

public class BeltLogic : MonoBehaviour
{
	public float Speed = 5;
}
