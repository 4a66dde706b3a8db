/*
 * Thin wrappers over Unity's Input report mouse presses, releases and the pointer position, and
 * UserControlPlay holds a static stick vector that others read.
 */
using UnityEngine;

public class GameInput
{
    public enum MouseButton
    {
        LeftMouse = 0,
    }

    public static bool OnPressed(MouseButton button)
    {
        return Input.GetMouseButtonDown((int)button);
    }

    public static bool OnReleased(MouseButton button)
    {
        return Input.GetMouseButtonUp((int)button);
    }

    public static Vector2 GetMousePoint(MouseButton button)
    {
        // Drops the z of Input.mousePosition, leaving pixel coordinates measured from the
        // bottom-left corner.
        return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }
}

public class UserControlPlay : MonoBehaviour
{
    // The analog stick, from the touch pad or an external joystick.
    public static Vector2 m_speedJoystick;
}
