/*
 * Turns a double tap on this object into a sideways move of the assigned player, with typeOfBtn
 * choosing the direction.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
public class BtnMoveController : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// A value of 0 moves right; any other value moves left.
    /// </summary>
    public int typeOfBtn;
    void OnEnable()
    {
        EasyTouch.On_DoubleTap += BtnMove;
    }

    void OnDisable()
    {
        EasyTouch.On_DoubleTap -= BtnMove;
    }

    void BtnMove(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            if (gesture.pickedObject == this.gameObject)
            {
                if (typeOfBtn == 0)
                {
                    // The PlayerController is looked up on every double tap rather than stored.
                    Player.GetComponent<PlayerController>().doubleRight();
                }
                else
                {
                    Player.GetComponent<PlayerController>().doubleLeft();
                }
            }
        }
    }
}
