using UnityEngine.EventSystems;

namespace MyGame
{
    /// <summary>
    /// Presses and releases the mouse for the player, through the event system's pointer.
    /// </summary>
    public static class MouseSimulater
    {
        /// <summary>
        /// 松开鼠标左键：(-1, -1) is wherever the pointer is. A drag in progress (the joystick)
        /// ends, as when the player lets go. The pointer has no screen position, so it is released
        /// where it is.
        /// </summary>
        public static void LeftUp(float x, float y)
        {
            Pointer.Release();
        }
    }
}
