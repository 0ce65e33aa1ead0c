/*
 * Bobs this object down 0.2 units and back forever, 0.4 seconds each way.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowStageController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.DOMoveY (transform.position.y-0.2f, 0.4f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
	}
}
