/*
 * Each test gets a fresh scene, since xUnit creates a new class instance per test and Scene.Load
 * resets the engine. Tests advance it with Engine.Step, feed input through the axes dictionary or
 * InputAction.Send, and then check velocities, positions, texts or health after a counted number
 * of 0.02-second frames.
 */
using System;
using System.IO;
using Character;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static UnityEngine.InputSystem.InputAction;

public class GameTests
{
    private readonly Scene scene = Scene.Load();

    private static void Run(int frames)
    {
        for (var i = 0; i < frames; i++) Engine.Step();
    }

    /// <summary>
    /// Sends 1 and then null, so the enabled action fires performed and then canceled.
    /// </summary>
    private static void Press(string key)
    {
        Send(key, 1f);
        Send(key, null);
    }

    private static void Stick(object value) => Send("<Gamepad>/leftStick", value);

    [Fact]
    public void LegacyAxesMoveThePlayerRelativeToTheCameraAndTurnIt()
    {
        var body = scene.Player.GetComponent<Rigidbody>();
        Input.axes["Vertical"] = 1;
        Run(50);
        // The camera looks along +x, so Vertical 1 moves the player along x.
        Assert.Equal(6.4f, body.velocity.x, 3);
        Assert.Equal(1f, scene.Player.transform.forward.x, 3);
        Input.axes["Vertical"] = 0;
        Input.axes["Horizontal"] = -0.5f;
        Run(2);
        // The camera's right is -z, so Horizontal -0.5 gives +0.5 × 6.4 = 3.2 on z.
        Assert.Equal(3.2f, body.velocity.z, 3);
        Input.axes["Horizontal"] = 0;
        Run(2);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void StickWalksShiftRunsAndReleaseStopsTheCharacter()
    {
        var mover = scene.Walker.GetComponent<MovementController>();
        // A first frame runs Awake, OnEnable and Start, because Send reaches only actions that are
        // already enabled.
        Run(1);
        Stick(new Vector2(0, 1));
        Run(150);
        var speed = mover.CurrentMovementVelocity;
        Assert.Equal(3f, speed, 1);
        Assert.Equal(speed, scene.Walker.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(1f, scene.Walker.transform.forward.x, 3);
        // The three texts are concatenated without separators.
        Assert.Equal($"movement velocity: {speed}movement direction: (0.00, 1.00)magnitude: {speed}", string.Concat(Array.ConvertAll(scene.Texts, t => t.text)));
        Send("<Keyboard>/leftShift", 1f);
        Run(150);
        Assert.Equal(4.2f, mover.CurrentMovementVelocity, 1);
        Stick(null);
        Run(150);
        Assert.Equal(0f, mover.CurrentMovementVelocity, 1);
    }

    [Fact]
    public void DashPrintsOncePerPress()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Run(1);
        Press("<Keyboard>/space");
        // The single expected line shows that a press and release together print once.
        Assert.Equal("DASHHHH!\n", output.ToString());
    }

    [Fact]
    public void EscapePausesTheCharacterAndASecondEscapeResumes()
    {
        var mover = scene.Walker.GetComponent<MovementController>();
        Run(1);
        Stick(new Vector2(0, 1));
        Run(50);
        Press("<Keyboard>/escape");
        // The stick is sent again after escape so that the held value is in place while paused;
        // the assertions show that the velocity still decays to zero.
        Stick(new Vector2(0, 1));
        Run(150);
        Assert.Equal(Vector2.zero, mover.MovementDirection);
        Assert.Equal(0f, mover.CurrentMovementVelocity, 1);
        Press("<Keyboard>/escape");
        Stick(new Vector2(0, 1));
        Run(50);
        Assert.True(mover.CurrentMovementVelocity > 2);
    }

    [Fact]
    public void MonsterChasesThePlayerStopsInRangeAndAttacks()
    {
        var agent = scene.Monster.GetComponent<NavMeshAgent>();
        Run(25);
        Assert.Equal((4f, 8f), (agent.speed, agent.acceleration));
        // At speed 4, 25 frames × 0.02 s × 4 = 2 units, so the monster moves from z 5 to z 3.
        Assert.Equal(3f, scene.Monster.transform.position.z, 3);
        Run(45);
        // The monster stops just short of the player at the origin rather than covering the full
        // 3.6 units these frames allow.
        Assert.InRange(scene.Monster.transform.position.z, 0.9f, 1f);
        Assert.True(scene.Trigger.activeSelf);
    }

    [Fact]
    public void EachTriggerWindowHitsOnceNoFasterThanTheAttackRate()
    {
        var health = scene.Player.GetComponent<CharacterHealth>();
        var hits = "";
        health.OnDamage += h => hits += h + " ";
        Run(125);
        // The first hit lands within 125 frames; the next one needs 10 more frames, which shows
        // the attack rate.
        Assert.Equal("90 ", hits);
        Run(10);
        Assert.Equal("90 80 ", hits);
        // Heal 30 from 80 caps at 100.
        health.Heal(30);
        Assert.Equal(100, health.CurrentHealth);
        health.DealDamage(1000);
        Assert.Equal(0, health.CurrentHealth);
    }
}
