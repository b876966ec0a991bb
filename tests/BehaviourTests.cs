/*
 * Runs MainMenu, LevitateAnimation, LinearMove and LookPlayer on bare GameObjects. Fields are set
 * by name with Engine.Set and frames are driven by Engine.Frame. Scene loads and quitting are read
 * from the static SceneManager.sceneAsked and Application.quitAsked, which the tests that check
 * them reset first.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// MainMenu and the three small behaviours, on GameObjects run through the stand-in's engine part.
/// </summary>
public class BehaviourTests
{
    /// <summary>
    /// Each call makes a fresh GameObject, so the behaviour has not started and Engine.Frame runs
    /// its Start on the first frame.
    /// </summary>
    private static T Add<T>() where T : MonoBehaviour, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void MainMenu_GoToSceneLoadsIt()
    {
        SceneManager.sceneAsked = null;
        Add<MainMenu>().GoToScene("Options");

        Assert.Equal("Options", SceneManager.sceneAsked);
    }

    [Fact]
    public void MainMenu_QuitAppAsksToQuitAndLogs()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured to read MainMenu's log line, and restored before the asserts
        // run.
        Console.SetOut(output);
        Application.quitAsked = false;
        Add<MainMenu>().QuitApp();
        Console.SetOut(console);

        Assert.True(Application.quitAsked);
        Assert.Equal("Fermeture...", output.ToString().Trim());
    }

    // Two frames of one second at π/6 per second: the angle is π/3, measured from the Start position (1, 1).
    [Theory]
    [InlineData(false, false, 1, 2.732f)]
    [InlineData(true, false, 2.732f, 1)]
    [InlineData(false, true, 2.732f, 2)]
    [InlineData(true, true, 2.732f, 0)]
    public void LevitateAnimation_MovesAroundItsStartPosition(bool xAxis, bool circle, float x, float y)
    {
        LevitateAnimation levitate = Add<LevitateAnimation>();
        GameObject anima = new GameObject("Anima");
        anima.transform.position = new Vector2(1, 1);
        Engine.Set(levitate, "anima", anima);
        Engine.Set(levitate, "speed", Mathf.PI / 6);
        Engine.Set(levitate, "amplitude", 2f);
        Engine.Set(levitate, "xAxis", xAxis);
        Engine.Set(levitate, "circle", circle);
        Engine.Frame(1, new[] { levitate });
        Engine.Frame(1, new[] { levitate });

        Assert.Equal(x, anima.transform.position.x, 3);
        Assert.Equal(y, anima.transform.position.y, 3);
    }

    [Fact]
    public void LinearMove_TurnsBackAtEachLimit()
    {
        LinearMove linearMove = Add<LinearMove>();
        GameObject fish = new GameObject("Fish");
        Engine.Set(linearMove, "fish", fish);
        // These values move the fish 0.5 a frame, so it lands exactly on each limit.
        Engine.Set(linearMove, "speed", 50f);
        Engine.Set(linearMove, "limitRight", 1);
        Engine.Set(linearMove, "limitLeft", -1);

        // Trace: the fish reaches 1 on the second frame, where its x scale turns to -1. It walks
        // back through 0 to -1 on the sixth, where the scale turns back to 1.
        float[] expected = { 0.5f, 1, 0.5f, 0, -0.5f, -1, -0.5f };
        float[] scales = { 1, -1, -1, -1, -1, 1, 1 };
        for (int step = 0; step < expected.Length; step++)
        {
            Engine.Frame(0.02f, new[] { linearMove });
            Assert.Equal(expected[step], fish.transform.position.x, 4);
            Assert.Equal(scales[step], fish.transform.localScale.x);
        }
    }

    [Fact]
    public void LookPlayer_FacesThePlayerAndKeepsFacingOnEqualX()
    {
        LookPlayer lookPlayer = Add<LookPlayer>();
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector2(-1, 0);
        lookPlayer.selfTransform = lookPlayer.transform;
        lookPlayer.RBPlayer = player.AddComponent<Rigidbody2D>();
        lookPlayer.spr = lookPlayer.gameObject.AddComponent<SpriteRenderer>();
        lookPlayer.leftSprite = new Sprite { name = "left" };
        lookPlayer.rightSprite = new Sprite { name = "right" };
        lookPlayer.spr.sprite = lookPlayer.leftSprite;

        string[] seen = new string[4];
        // LookPlayer stays at x = 0, so -1 is left and 1 is right. A 0, equal to its own x, keeps
        // the right-facing sprite from before.
        float[] playerX = { -1, 1, 0, -1 };
        for (int frame = 0; frame < playerX.Length; frame++)
        {
            player.transform.position = new Vector2(playerX[frame], 0);
            Engine.Frame(0.02f, new[] { lookPlayer });
            seen[frame] = lookPlayer.spr.sprite.name;
        }

        Assert.Equal(new[] { "left", "right", "right", "left" }, seen);
    }
}
