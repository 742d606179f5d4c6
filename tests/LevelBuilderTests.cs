/*
 * Checks the scene built from a level config. An empty config stands for level 1, whose map size,
 * offset, elements, bar links, player start, door and camera bounds are checked. A small chosen
 * config is built as given.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelBuilderTests
{
    [Fact]
    public void Level1IsBuiltWhenNoneIsChosen()
    {
        Start();
        LevelMap map = LevelMap.Instance;
        Assert.Equal(9, map.Map.GetLength(0));
        Assert.Equal(7, map.Map.GetLength(1));
        // Both tests fit an offset of half the map size rounded down: (4, 3) for 9 by 7 and (1, 1)
        // for 3 by 3.
        Assert.Equal(Offset, LevelBuilder.mapOffset);
        Assert.NotNull(map.GetElement<Rock>(Cell(-2, -1)));
        Assert.NotNull(map.GetElement<Key>(Cell(-3, 2)));
        Assert.NotNull(map.GetElement<EvilLaserSource>(Cell(-3, 1)));
        Assert.NotNull(map.GetElement<Spider>(Cell(-2, -2)));
        Assert.NotNull(map.GetElement<WaterField>(Cell(-3, 0)));
        Assert.NotNull(map.GetElement<CheckpointField>(Cell(-3, -1)));
        // GetElement gives null for the open bar at Cell(3, 1), which the circle lever still holds
        // as Bars0[0].
        Assert.Null(map.GetElement<Bars>(Cell(3, 1)));
        Assert.Equal(map.GetElement<Bars>(Cell(3, -1)), map.GetElement<Lever>(Cell(2, -1)).Bars[0]);
        Assert.Equal(Cell(-3, -2), map.GetElement<ButtonField>(Cell(1, -1)).Bars[0].MapPosition);
        CircleLever circleLever = map.GetElement<CircleLever>(Cell(3, 0));
        Assert.Equal(Cell(3, 1), circleLever.Bars0[0].MapPosition);
        Assert.True(circleLever.Bars0[0].Opened);
        Assert.Equal(map.GetElement<Bars>(Cell(2, 2)), circleLever.Bars1[0]);
        Assert.Equal(map.GetElement<Bars>(Cell(3, 2)), circleLever.Bars2[0]);
        Assert.Empty(circleLever.Bars3);
        Assert.Equal(Cell(0, -2), LevelMap.Player.MapPosition);
        Assert.Equal(Cell(0, 3), Object.FindObjectOfType<Door>().MapPosition);
        CameraController cameraController = Object.FindObjectOfType<CameraController>();
        Assert.Equal(Offset, cameraController.MinLevelOffset);
        // For this map the camera's minimum and maximum offsets both come out as (4, 3).
        Assert.Equal(new Vector2(4, 3), cameraController.MaxLevelOffset);
    }

    [Fact]
    public void ChosenLevelIsBuilt()
    {
        LevelConfig level = ScriptableObject.CreateInstance<LevelConfig>();
        level.ID = 2;
        level.mapSize = new Vector2(3, 3);
        level.walls.Add(new Vector2(-1, -1));
        level.walls.Add(new Vector2(1, 1));
        level.fields.Add(new Vector2(0, 0));
        level.fields.Add(new Vector2(0, 1));
        level.rocks.Add(new Vector2(0, 1));
        level.door = new Vector2(1, 0);
        Start(level);
        // Replacing LoadedLevel after building leaves the built scene as it is, as the checks
        // below show.
        GameManager.Instance.LoadedLevel = ScriptableObject.CreateInstance<LevelConfig>();
        Assert.Equal(new Vector2(1, 1), LevelBuilder.mapOffset);
        // With no player position given, the player ends at the offset itself, (1, 1), and the
        // rock at (0, 1) at (1, 2).
        Assert.Equal(new Vector2(1, 1), LevelMap.Player.MapPosition);
        Assert.NotNull(LevelMap.Instance.GetElement<Rock>(new Vector2(1, 2)));
        Assert.Null(Object.FindObjectOfType<CircleLever>());
    }
}
