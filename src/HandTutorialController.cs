/*
 * Animates a tutorial hand by typeOfHand: 0 pulses larger, 1 pulses smaller, 2 swipes right for
 * twelve half-trips then destroys itself, any other value sways relative to bg.
 */
using UnityEngine;
using DG.Tweening;

public class HandTutorialController : MonoBehaviour {
	public int typeOfHand;
	public Transform bg;
	void Start()
	{
		if (typeOfHand == 0) {
			transform.DOScale (1.3f, 0.4f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		} else if (typeOfHand == 1) {
			transform.DOScale (0.7f, 0.4f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		} else if (typeOfHand == 2) {
			// Twelve yoyo loops of 0.3 seconds end after 3.6 seconds back at the start position.
			transform.DOMoveX (transform.position.x + 2, 0.3f).SetEase (Ease.Linear).SetLoops (12, LoopType.Yoyo).OnComplete (DestroyHand);
		} else {
			transform.DOLocalMoveX (bg.localPosition.x+2.5f, 0.4f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		}
	}
	void DestroyHand()
	{
		Destroy(gameObject);
	}
}
