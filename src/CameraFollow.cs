/*
 * Tracks the player horizontally and pauses that tracking while a DOTween shake runs, so the two
 * never fight over the position.
 */
using UnityEngine;
using DG.Tweening;
public class CameraFollow : MonoBehaviour
{
    public GameObject Player;
    public Vector3 offset;
    bool isShake = false;

    // Update is called once per frame
    void Update()
    {
        if (Player != null && !isShake)
        {
            // Example: a player at x=10 with offset.x=3 gives x=5; x is held between 0 and 30, and
            // y and z stay fixed.
            transform.position = new Vector3(Mathf.Clamp(Player.transform.position.x - offset.x - 2, 0, 30), 0, -10);
        }
    }
    public void ShakeCamera1()
    {
        isShake = true;
        // Finish clears the flag once the 0.2 second shake ends, handing control back to Update.
        transform.DOShakePosition(0.2f, 0.25f, 20, 40f, false).SetEase(Ease.Linear).OnComplete(Finish);
    }
    void Finish()
    {
        isShake = false;
    }
}
