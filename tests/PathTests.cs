/*
 * The path from the start at Cell(0, -2) omits that cell and ends on the target; a rock's cell
 * gives none.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PathTests
{
    [Fact]
    public void PathLeadsFromTheStartToTheDoorAndNotIntoABlockedCell()
    {
        Start();
        PlayerMovement movement = LevelMap.Player.GetComponent<PlayerMovement>();
        Assert.Equal(new[] { Cell(0, -1), Cell(0, 0), Cell(0, 1), Cell(0, 2) }, movement.FindPath(Cell(0, 2)));
        Assert.Empty(movement.FindPath(Cell(-2, -1)));
    }
}
