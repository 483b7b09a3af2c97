/*
 * Three control states numbered 0 to 2: up, focused, pressed.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    internal enum ControlState
    {
        isUp = 0,
        isFocused = 1,
        isPressed = 2
    }
}
