/*
 * Destroys its own object one second after its first frame.
 */
using UnityEngine;

public class destroy1sec : MonoBehaviour
{
	void Start () {
		Destroy(gameObject, 1f);
	}
}
