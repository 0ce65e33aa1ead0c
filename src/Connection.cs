/*
 * Spins the connection object clockwise one full turn every 0.5 seconds, restarting endlessly.
 */
using UnityEngine;
using DG.Tweening;

public class Connection : MonoBehaviour {
	public GameObject connection;
	// Use this for initialization
	void Start () {
		connection.transform.DORotate(new Vector3(0, 0, -359),0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1,LoopType.Restart);
	}
}
