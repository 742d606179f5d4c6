/*
 * Checks five small scripts of level 1: the evil eye's blinking, the player's sprite mask, the
 * Android back key, the teleportation toggle and Formatter's conversions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ScriptTests
{
    [Fact]
    public void EyeBlinksAfterEachInterval()
    {
        Start();
        Transform eye = Object.FindObjectOfType<EvilEyeBlink>().transform;
        float woke = Time.time, dt = Program.FrameTime;
        // The first blink starts 2 to 4 s after the scene wakes, allowing one frame late.
        float closing = Until(() => eye.localScale.y < 1f);
        Assert.InRange(closing - woke, 2f, 4f + dt);
        float closed = Until(() => eye.localScale.y == 0.2f, 1f);
        // Closing to 0.2 takes about 0.2 s, within two frames early or one frame late.
        Assert.InRange(closed - closing, 0.2f - 2 * dt, 0.2f + dt);
        Until(() => eye.localScale.y == 1f, 1f);
        // The next blink starts 2 to 4 s after the last one began closing, within a frame either
        // side.
        Assert.InRange(Until(() => eye.localScale.y < 1f) - closing, 2f - dt, 4f + dt);
    }

    [Fact]
    public void MaskFollowsTheSpriteAndItsFlip()
    {
        Start();
        SpriteRenderer spriteRenderer = LevelMap.Player.GetComponentInChildren<SpriteRenderer>();
        SpriteMask mask = LevelMap.Player.GetComponentInChildren<SpriteMask>();
        Sprite paired = spriteRenderer.sprite;
        Assert.Equal("player mask", mask.sprite.name);
        // Each change needs a frame before the mask follows; a sprite with no paired mask sprite
        // clears the mask.
        spriteRenderer.sprite = new Sprite();
        Engine.Frame(Program.FrameTime);
        Assert.Null(mask.sprite);
        spriteRenderer.sprite = paired;
        spriteRenderer.flipX = true;
        Engine.Frame(Program.FrameTime);
        Assert.Equal("player mask", mask.sprite.name);
        // flipX shows as a 180 degree turn of the mask about y.
        Assert.Equal(180f, mask.transform.eulerAngles.y);
        spriteRenderer.flipX = false;
        Engine.Frame(Program.FrameTime);
        Assert.Equal(0f, mask.transform.eulerAngles.y);
        spriteRenderer.sprite = null;
        Engine.Frame(Program.FrameTime);
        Assert.Null(mask.sprite);
    }

    [Fact]
    public void BackKeySendsTheAppToTheBackground()
    {
        Start();
        int calls = AndroidJavaObject.calls.Count;
        Engine.Frame(Program.FrameTime);
        Assert.Equal(calls, AndroidJavaObject.calls.Count);
        // Only a frame with Escape down adds a Java call, and exactly one.
        Engine.Frame(Program.FrameTime, KeyCode.Escape);
        Assert.Equal("moveTaskToBack(True)", Assert.Single(AndroidJavaObject.calls.GetRange(calls, AndroidJavaObject.calls.Count - calls)));
    }

    [Fact]
    public void ToggleTurnsTeleportationTheOtherWay()
    {
        Start();
        Toggle toggle = Object.FindObjectOfType<Toggle>();
        // The toggle works inverted: on turns teleportation off, and off turns it on.
        toggle.isOn = true;
        Assert.False(Object.FindObjectOfType<PlayerController>().teleportation);
        toggle.isOn = false;
        Assert.True(Object.FindObjectOfType<PlayerController>().teleportation);
    }

    [Fact]
    public void FormatterDropsZAndGivesUnitDirections()
    {
        Assert.Equal(new Vector2(1, 2), Formatter.vector3To2(new Vector3(1, 2, 3)));
        Assert.Equal(Vector2.up, Formatter.directionToVec2(Direction.Up));
        Assert.Equal(Vector2.down, Formatter.directionToVec2(Direction.Down));
        Assert.Equal(Vector2.left, Formatter.directionToVec2(Direction.Left));
        Assert.Equal(Vector2.right, Formatter.directionToVec2(Direction.Right));
    }
}
