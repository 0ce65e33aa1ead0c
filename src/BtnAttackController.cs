/*
 * Turns a touch-down on this object into an attack by the assigned player, listening to EasyTouch
 * only while the component is enabled.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class BtnAttackController : MonoBehaviour
{
    public PlayerController Player;
    void OnEnable()
    {
        EasyTouch.On_TouchDown += BtnAttack;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchDown -= BtnAttack;
    }

    void BtnAttack(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            // Touches that pick any other object are ignored, so each button reacts only to
            // itself.
            if (gesture.pickedObject == this.gameObject)
            {
                Player.OnclickAttack();
            }
        }
    }
}
