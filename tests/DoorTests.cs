/*
 * Checks the door at Cell(0, 3) in level 1. Interacting from the cell below it opens the door with
 * a sound and completes the level about a second later. Interacting from elsewhere only gives
 * control back, and the music dims as the player nears.
 */
using UnityEngine;
using Xunit;
using static Play;

public class DoorTests
{
    private readonly Door door;
    private readonly AudioSource music;

    public DoorTests()
    {
        Start();
        door = Object.FindObjectOfType<Door>();
        // The music is taken as the first AudioSource found; the door's sound, found second after
        // Interact, relies on that order.
        music = Object.FindObjectsOfType<AudioSource>()[0];
    }

    [Fact]
    public void OpeningCompletesTheLevelAfterTwiceTheClip()
    {
        LevelMap.Player.MapPosition = Cell(0, 2);
        LevelMap.Player.Animator.SetState(AnimState.push);
        door.Interact();
        AudioSource fx = Object.FindObjectsOfType<AudioSource>()[1];
        Assert.Equal(0f, music.volume);
        Assert.True(fx.isPlaying);
        Assert.False(fx.loop);
        Assert.Equal(0.5f, fx.volume);
        Assert.Equal("door creak", fx.clip.name);
        Assert.True(door.GetComponent<Animator>().GetBool("DoorOpen"));
        Assert.Equal((int)AnimState.idle, LevelMap.Player.GetComponent<Animator>().GetInteger("State"));
        Seconds(0.9f);
        Assert.False(GameplayManager.Instance.LevelComplete);
        Seconds(0.2f);
        Assert.True(GameplayManager.Instance.LevelComplete);
    }

    [Fact]
    public void AwayFromTheDoorControlComesBackAndTheLevelGoesOn()
    {
        LevelMap.Player.Animator.SetState(AnimState.push);
        door.Interact();
        Assert.Equal((int)AnimState.idle, LevelMap.Player.GetComponent<Animator>().GetInteger("State"));
        Seconds(2f);
        Assert.False(GameplayManager.Instance.LevelComplete);
        Assert.False(door.GetComponent<Animator>().GetBool("DoorOpen"));
    }

    [Fact]
    public void MusicDimsAsThePlayerNears()
    {
        music.volume = 0.9f;
        // Four cells from the door the volume is left alone; at three, two and one cell it is the
        // default, 0.6 of it and 0.25 of it.
        LevelMap.Player.MapPosition = Cell(0, -1);
        Assert.Equal(0.9f, music.volume);
        LevelMap.Player.MapPosition = Cell(0, 0);
        Assert.Equal(SoundManager.Instance.DefaultMusicVolume, music.volume);
        LevelMap.Player.MapPosition = Cell(0, 1);
        Assert.Equal(SoundManager.Instance.DefaultMusicVolume * 0.6f, music.volume);
        LevelMap.Player.MapPosition = Cell(0, 2);
        Assert.Equal(SoundManager.Instance.DefaultMusicVolume * 0.25f, music.volume);
        // A reload must leave a single handler on OnElementMoved, so no extra handler is left
        // behind.
        Start();
        Assert.Single(LevelMap.OnElementMoved.GetInvocationList());
    }
}
