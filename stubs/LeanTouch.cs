// Stand-in for the Lean Touch input library: its tap and swipe events, raised by the host for a tap at a
// screen point or a swipe, and the finger members the game's scripts read.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 ScreenPosition;
        public Vector2 SwipeScreenDelta;
        public bool IsOverGui;
        public bool StartedOverGui;

        /// <summary>The ray through the finger from the camera; null means Camera.main.</summary>
        public Ray GetRay(Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            return camera.ScreenPointToRay(ScreenPosition);
        }
    }

    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerTap;
        public static event Action<LeanFinger> OnFingerSwipe;

        internal static void Tap(Vector2 screenPosition)
        {
            OnFingerTap?.Invoke(new LeanFinger { ScreenPosition = screenPosition });
        }

        internal static void Swipe(Vector2 delta)
        {
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            OnFingerSwipe?.Invoke(new LeanFinger { ScreenPosition = centre, SwipeScreenDelta = delta });
        }

        internal static void Reset()
        {
            OnFingerTap = null;
            OnFingerSwipe = null;
        }
    }
}
