/*
 * Runs the demo scene for 400 frames of 0.02 seconds each. On chosen frames it feeds input both
 * through the legacy axes dictionary and through InputAction.Send. Every 25th frame it prints the
 * time, the three object positions, the walker's texts and the player's health.
 */
using System;
using Character;
using UnityEngine;
using static UnityEngine.InputSystem.InputAction;

var scene = Scene.Load();
for (var frame = 1; frame <= 400; frame++)
{
    Engine.Step();
    switch (frame)
    {
        case 1:
            Input.axes["Vertical"] = 1;
            Send("<Gamepad>/leftStick", new Vector2(0, 1));
            break;
        case 75:
            Input.axes["Vertical"] = 0;
            Input.axes["Horizontal"] = -0.5f;
            Send("<Keyboard>/leftShift", 1f);
            break;
        case 125:
            Input.axes["Horizontal"] = 0;
            Send("<Keyboard>/space", 1f);
            // Sending null after 1 fires canceled after performed, so this is one full press and
            // release.
            Send("<Keyboard>/space", null);
            break;
        case 175:
        case 250:
            Send("<Keyboard>/escape", 1f);
            Send("<Keyboard>/escape", null);
            // Send reaches only enabled actions, and disabling an action clears a held value, so
            // the stick direction is sent again after each escape toggle.
            Send("<Gamepad>/leftStick", new Vector2(0, 1));
            break;
    }
    if (frame % 25 == 0)
        Console.WriteLine($"t={Time.time:F1} player {scene.Player.transform.position} monster {scene.Monster.transform.position} walker {scene.Walker.transform.position} | {string.Join(" | ", Array.ConvertAll(scene.Texts, t => t.text))} | health {scene.Player.GetComponent<CharacterHealth>().CurrentHealth}");
}
