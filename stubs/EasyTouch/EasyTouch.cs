// Stand-in for EasyTouch: touch-down and double-tap events with the picked object, raised by the host.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public GameObject pickedObject;
    }

    public class EasyTouch
    {
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);
        public static event TouchDownHandler On_TouchDown;
        public static event DoubleTapHandler On_DoubleTap;

        internal static void Clear() { On_TouchDown = null; On_DoubleTap = null; }

        /// <summary>
        /// Each call fires its event just once, whereas EasyTouch raises On_TouchDown on every
        /// frame a finger stays down.
        /// </summary>
        internal static void Raise(GameObject picked, bool doubleTap)
        {
            var g = new Gesture { pickedObject = picked };
            if (doubleTap) On_DoubleTap?.Invoke(g);
            else On_TouchDown?.Invoke(g);
        }
    }
}
