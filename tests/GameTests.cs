/*
 * Drives the game through Program's Start and Run as the console does, checking the returned state
 * lines or reading objects and components directly. Fly repeats one-frame runs, tapping Space
 * whenever the bird is below a height, until its condition fails; TakeOffToPipe and Land chain
 * Start, takeoff and Fly into the openings that several cases share.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// The engine's state is static, so all tests sit in one class.
public class GameTests
{
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    static T Bird<T>() => Find("Bird").GetComponent<T>();

    static float Y => Bird<Transform>().position.y;

    static void Fly(Func<bool> condition, float height = 3)
    {
        // The cap of 3000 frames, 60 s of game time, ends a condition that never turns false.
        for (int frame = 0; frame < 3000 && condition(); frame++)
            Run(Y < height ? "Space" : "");
    }

    static Transform TakeOffToPipe(string scene, float height = 3)
    {
        Start(scene);
        // Holding S for 3.1 s, 155 frames, is enough to take off, while 2.9 s is not; in
        // multiplayer clicking Host starts play instead.
        Run(scene == "Multiplayer" ? "click Host" : "S 3.1");
        Fly(() => Find("Pipe") == null, height);
        return Find("Pipe").transform;
    }

    static string Land()
    {
        TakeOffToPipe("Level1");
        // Flies until the landing map has scrolled to x -20, presses S, then waits until the
        // Controller is switched off before walking right for 1 s.
        Fly(() => Find("LandingMap").transform.position.x > -20);
        Run("S");
        Fly(() => Bird<Controller>().enabled);
        return Run("D 1");
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        foreach (var (button, scene) in new[] { ("Campaign", "Level1"), ("Endless", "EndlessLevel"), ("Multiplayer", "Multiplayer") })
        {
            Start();
            Assert.StartsWith(scene, Run("click " + button));
        }
    }

    [Fact]
    public void BirdWalksTurnsAndJumpsOnlyFromTheGround()
    {
        Assert.DoesNotContain("Camera", Start("EndlessLevel"));
        // 25 frames of A move the bird from 0 to -5, 10 units a second, and flip its x scale.
        Assert.Contains("Bird (-5, 0.5) scale (-1, 1)", Run("A 0.5"));
        Run("Space 0.1");
        float velocity = Bird<Rigidbody2D>().velocity.y;
        Run("Space");
        // A second Space while airborne must not raise the upward velocity.
        Assert.InRange(Bird<Rigidbody2D>().velocity.y, 0, velocity);
    }

    [Fact]
    public void TakeOffSwitchesToFlyingThenTheMapScrollsAndPipesCome()
    {
        Start("EndlessLevel");
        Assert.DoesNotContain("fly", Run("S 2.9"));
        Assert.Matches("\"Spacebar - fly   W - shoot\".* Bird \\(0, 0.5\\) HideFoots", Run("0.2"));
        // After another 4.1 s the first pipe is on screen with x starting at 2.
        Assert.Contains("Pipe (2", Run("4.1"));
        Assert.DoesNotContain("StartMap", Run("12.6"));
    }

    [Fact]
    public void FlyingBirdPassesPipesAndScoresInBothLevels()
    {
        foreach (var level in new[] { "Level1", "EndlessLevel" })
        {
            var pipe = TakeOffToPipe(level);
            Fly(() => pipe.position.x > -1);
            Assert.Contains("ScoreText (0, 0) \"1\"", Run(""));
            Fly(() => pipe.position.x > -35);
            Assert.DoesNotContain(pipe.gameObject, Engine.Objects);
        }
    }

    [Fact]
    public void BulletOnASpringOpensThePipeAndIsDestroyed()
    {
        var pipe = TakeOffToPipe("EndlessLevel");
        Fly(() => pipe.position.x > 10);
        Run("W");
        Fly(() => Find("Bullet") != null);
        Assert.Equal(["OpenPipe"], pipe.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void GoalLandsTheBirdAndFinishOrEndLoadTheNextLevel()
    {
        foreach (var keys in new[] { "", "D" })
        {
            Assert.Matches("\"A/D - move   Spacebar - jump\".*ShowFoots.*LandingMap \\(-30", Land());
            Run("D Space 1.1");
            Run("D 0.9");
            Assert.StartsWith(keys == "" ? "Level1" : "EndlessLevel", Run(keys + " 0.5"));
            Assert.StartsWith("EndlessLevel", Run("0.5"));
        }
    }

    [Fact]
    public void PipesTrapsAndLeavingTheScreenKillTheBirdAndRestartReloads()
    {
        Start("EndlessLevel");
        Run("S 3.1");
        // Seven seconds without flapping ends in the game-over screen; the next Space flips the
        // bird upside down and sends it down faster than 50.
        Assert.Contains("GameOver", Run("7"));
        Assert.Contains("scale (1, -1)", Run("Space"));
        Assert.True(Bird<Rigidbody2D>().velocity.y < -50);
        Assert.Contains("Bird (0, 0.5) |", Run("click Restart"));

        TakeOffToPipe("EndlessLevel", 9);
        Fly(() => Bird<Die>().isAlive, 9);
        // Pipe centres lie between 2.5 and 3.5, so the top piece starts between 6.5 and 7.5 and a
        // bird kept near height 9 hits it.
        Assert.InRange(Y, 5, 35);

        Land();
        Run("D 1");
        Assert.False(Bird<Die>().isAlive);
        // Walking on after landing kills the bird on the ground, at height 0.5 to one decimal
        // place.
        Assert.Equal(0.5, Y, 1);
    }

    [Fact]
    public void EscapeTogglesThePauseMenuAndBackLoadsMainMenu()
    {
        Start("EndlessLevel");
        Assert.Contains("PauseMenu", Run("Escape"));
        Assert.DoesNotContain("PauseMenu", Run("Escape"));
        Run("Escape");
        Assert.StartsWith("MainMenu", Run("click Back"));
    }

    [Fact]
    public void HostPlaysInTheLobbyUntilTheBirdFallsAndJoinSpawnsTheClientsBird()
    {
        // With height 0, Fly taps only if the bird drops below 0.
        var pipe = TakeOffToPipe("Multiplayer", 0);
        // Rising to 9 above the pipe centre clears the top piece, which ends at 8, so this shot
        // misses and stays the only Bullet left.
        Fly(() => Y < pipe.position.y + 9, 99);
        Run("W");
        var missed = Find("Bullet");
        Fly(() => Y > pipe.position.y, pipe.position.y);
        Run("W 0.5");
        Assert.Equal(["OpenPipe"], pipe.GetComponent<Animator>().triggers);
        Assert.Equal([missed], Engine.Objects.Where(g => g.name == "Bullet"));
        Fly(() => pipe.position.x > -35, 0);
        Assert.DoesNotContain(pipe.gameObject, Engine.Objects);
        // Four seconds after the pipe is gone the main menu loads, and the NetworkManager remains
        // because its Awake kept it.
        Assert.Equal("MainMenu | NetworkManager (0, 0) | MainMenu (0, 0)", Run("4"));
        Run("click Multiplayer");
        Assert.EndsWith("Bird (-7, 3)", Run("click Join"));
    }
}
