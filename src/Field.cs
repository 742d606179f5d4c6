using UnityEngine;

public class Field : MapElement
{
    private MapElement elemOnField;

    public MapElement ElemOnField { get { return elemOnField; } set { elemOnField = value; } }

    /// <summary>
    /// An element stands on this field or the player does.
    /// </summary>
    public bool IsOccupied()
    {
        return elemOnField != null || LevelMap.Player.MapPosition == MapPosition;
    }
}
