/*
 * Flies the star to StarGray's position over 0.5 seconds with a back-in ease, while it spins five
 * full turns of 0.09 seconds each.
 */
using DG.Tweening;
using UnityEngine;

public class StarsController : MonoBehaviour {
    public Transform StarGray;
    // Use this for initialization
    void Start () {


        transform.DOMove(StarGray.position, 0.5f).SetEase(Ease.InBack);

        transform.DORotate(new Vector3(0, 0, 360), 0.09f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(5, LoopType.Restart);
    }
}
