using UnityEngine;

/// <summary>
/// A closed bar is the element on its field; an open one leaves the field free.
/// </summary>
public class Bars : MapElement
{
    [SerializeField] private Direction closeDirection;
    private bool opened;

    public bool Opened { get { return opened; } }
    public Direction CloseDirection { get { return closeDirection; } set { closeDirection = value; } }

    public void initState(bool opened)
    {
        this.opened = opened;
        LevelMap.Instance.GetElement<Field>(MapPosition).ElemOnField = opened ? null : this;
    }

    /// <summary>
    /// Toggles between opened and closed.
    /// </summary>
    public void changeState(bool immediate)
    {
        initState(!opened);
    }
}
