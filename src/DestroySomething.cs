/*
 * Destroys its object after a delay picked by type: 0.5, 1.5, 1, 0.3 or 0.9 seconds for types 0 to
 * 4; other types persist.
 */
using UnityEngine;

public class DestroySomething : MonoBehaviour {
	public int type;
	// Use this for initialization
	void Start () {
		if (type == 0) {
			Destroy (gameObject,0.5f);
		}else if (type == 1) {
			Destroy (gameObject,1.5f);
		}else if (type == 2) {
			Destroy (gameObject,1f);
		}else if (type == 3) {
			Destroy (gameObject,0.3f);
		}else if (type == 4) {
			Destroy (gameObject,0.9f);
		}
	}
}
