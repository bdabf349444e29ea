/*
 * Groups the movement stick, run on left shift and dash on space into one set, so callers enable
 * or disable all three together; the actions fire only while enabled.
 */
using UnityEngine.InputSystem;

public class PlayerInput
{
    public CharacterActions Character { get; } = new();
    public void Enable() => Character.Enable();
    public void Disable() => Character.Disable();

    public class CharacterActions
    {
        public InputAction Moviment { get; } = new("Moviment", "<Gamepad>/leftStick");
        public InputAction Run { get; } = new("Run", "<Keyboard>/leftShift");
        public InputAction Dash { get; } = new("Dash", "<Keyboard>/space");

        public void Enable()
        {
            Moviment.Enable();
            Run.Enable();
            Dash.Enable();
        }

        public void Disable()
        {
            Moviment.Disable();
            Run.Disable();
            Dash.Disable();
        }
    }
}
