/*
 * Checks the three-state circle lever at Cell(3, 0) in level 1. Each Interact from a neighbouring
 * cell moves State on by one, wrapping to 0, and opens only that state's bars. It also holds the
 * player in the push animation for about a second and turns the lever's sprite. The constructor
 * reloads the scene, as xUnit makes a new instance for each test.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CircleLeverTests
{
    private readonly CircleLever lever;
    private readonly Animator playerAnimator;

    public CircleLeverTests()
    {
        Start();
        lever = LevelMap.Instance.GetElement<CircleLever>(Cell(3, 0));
        playerAnimator = LevelMap.Player.GetComponent<Animator>();
    }

    /// <summary>
    /// eulerAngles wraps into 0 to 360, so one turn of -120 degrees from 0 reads 240.
    /// </summary>
    private float SpriteAngle { get { return lever.transform.Find("sprite").eulerAngles.z; } }

    /// <summary>
    /// The 1.5 s wait lets both the push (over by 1.1 s) and the sprite's turn (over by 1.4 s) end
    /// before the next step.
    /// </summary>
    private void Turn()
    {
        lever.Interact();
        Seconds(1.5f);
    }

    [Fact]
    public void TurnTogglesBothSetsAndHandsControlBackAfterASecond()
    {
        LevelMap.Player.MapPosition = Cell(2, 0);
        lever.Interact();
        Assert.False(lever.Bars0[0].Opened);
        Assert.True(lever.Bars1[0].Opened);
        Assert.False(lever.Bars2[0].Opened);
        Assert.Equal(1, lever.State);
        Assert.Equal((int)AnimState.push, playerAnimator.GetInteger("State"));
        // Cell(2, 0) lies left of the lever, so the player faces Right.
        Assert.Equal((int)Direction.Right, playerAnimator.GetInteger("Direction"));
        Seconds(0.9f);
        Assert.Equal((int)AnimState.push, playerAnimator.GetInteger("State"));
        Seconds(0.2f);
        Assert.Equal((int)AnimState.idle, playerAnimator.GetInteger("State"));
        // Midway the angle lies in 241 to 359, so the sprite turns down from 0 to 240 rather than
        // up through 1 to 239.
        Assert.InRange(SpriteAngle, 241f, 359f);
        Seconds(0.3f);
        Assert.Equal(240f, SpriteAngle);
    }

    [Fact]
    public void LastStateWrapsToTheFirst()
    {
        LevelMap.Player.MapPosition = Cell(2, 0);
        Turn();
        Turn();
        Assert.Equal(2, lever.State);
        Assert.True(lever.Bars2[0].Opened);
        // Three turns of -120 degrees wrap the sprite back to 0.
        Turn();
        Assert.Equal(0, lever.State);
        Assert.True(lever.Bars0[0].Opened);
        Assert.False(lever.Bars1[0].Opened);
        Assert.False(lever.Bars2[0].Opened);
        Assert.Equal(0f, SpriteAngle);
    }

    [Fact]
    public void OccupiedOpenBarRefusesTheSwitchButThePushPlays()
    {
        // Cell(3, 1) holds the open Bars0, so the switch is refused, yet the player still pushes,
        // facing Down toward the lever below.
        LevelMap.Player.MapPosition = Cell(3, 1);
        lever.Interact();
        Assert.Equal(0, lever.State);
        Assert.True(lever.Bars0[0].Opened);
        Assert.False(lever.Bars1[0].Opened);
        Assert.Equal((int)AnimState.push, playerAnimator.GetInteger("State"));
        Assert.Equal((int)Direction.Down, playerAnimator.GetInteger("Direction"));
        Seconds(1.1f);
        Assert.Equal((int)AnimState.idle, playerAnimator.GetInteger("State"));
        Assert.Equal(0f, SpriteAngle);
    }

    [Fact]
    public void AwayFromTheLeverControlComesBackAtOnce()
    {
        // From the start cell, away from the lever, Interact resets the push state to idle at
        // once.
        LevelMap.Player.Animator.SetState(AnimState.push);
        lever.Interact();
        Assert.Equal((int)AnimState.idle, playerAnimator.GetInteger("State"));
        Assert.Equal(0, lever.State);
        Assert.True(lever.Bars0[0].Opened);
    }

    [Fact]
    public void RestoredStateShowsWhatThatManyTurnsShow()
    {
        LevelMap.Player.MapPosition = Cell(2, 0);
        Turn();
        float afterOneTurn = SpriteAngle;
        // Going through 0 first shows the angle comes from the state, not from earlier turns.
        lever.setStateImmediate(0);
        lever.setStateImmediate(1);
        Assert.Equal(1, lever.State);
        Assert.Equal(afterOneTurn, SpriteAngle);
    }

    [Fact]
    public void HighlightShowsTheCurrentBarsFromThePool()
    {
        lever.SetHighlight(true);
        GameObject highlight = GameObject.Find("Highlight");
        Assert.Equal(lever.Bars0[0].transform.position, highlight.transform.position);
        lever.SetHighlight(false);
        // Switched on again, the same object returns, so the highlight is reused rather than made
        // anew.
        Assert.Null(GameObject.Find("Highlight"));
        lever.SetHighlight(true);
        Assert.Same(highlight, GameObject.Find("Highlight"));
    }

    [Fact]
    public void ConfigHoldsPositionStatesAndAllFourBarSets()
    {
        CircleLeverConfig config = (CircleLeverConfig)lever.GetConfig();
        // The config keeps positions without the map offset: (3, 0), not Cell(3, 0).
        Assert.Equal(new Vector2(3, 0), config.pos);
        Assert.Equal(3, config.statesCount);
        Assert.Equal(new[] { new Vector2(3, 1) }, config.barsState0);
        Assert.Equal(new[] { new Vector2(2, 2) }, config.barsState1);
        Assert.Equal(new[] { new Vector2(3, 2) }, config.barsState2);
        Assert.Empty(config.barsState3);
    }
}
