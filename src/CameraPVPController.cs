/*
 * Shakes the camera for 0.2 seconds, and ignores further shake requests while one is still
 * running.
 */
using UnityEngine;
using DG.Tweening;

public class CameraPVPController : MonoBehaviour
{

    bool isShake;
    public void ShakeCamera1()
    {
        if (isShake == false)
        {
            isShake = true;
            transform.DOShakePosition(0.2f, 0.25f, 20, 40, false).SetEase(Ease.OutBack).OnComplete(Finish);
        }
    }
    void Finish()
    {
        isShake = false;
    }
}
