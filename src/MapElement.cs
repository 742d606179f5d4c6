using UnityEngine;

public class MapElement : MonoBehaviour
{
    [SerializeField] private bool occupiesField = true;
    private Vector2 mapPosition;

    /// <summary>
    /// Grid position; a change after the level is built raises LevelMap.OnElementMoved.
    /// </summary>
    public Vector2 MapPosition
    {
        get { return mapPosition; }
        set
        {
            mapPosition = value;
            if (!LevelBuilder.isDuringLevelBuilding)
            {
                LevelMap.OnElementMoved?.Invoke();
            }
        }
    }

    public bool OccupiesField { get { return occupiesField; } }

    public virtual void Interact()
    {
        OnInteractionEnd();
    }

    /// <summary>
    /// Hands control back to the player.
    /// </summary>
    public virtual void OnInteractionEnd()
    {
        LevelMap.Player.OnInteractionEnd();
    }

    /// <summary>
    /// True when the player stands one step up, down, left or right of this element.
    /// </summary>
    public bool CanInteract()
    {
        return (LevelMap.Player.MapPosition - MapPosition).magnitude == 1f;
    }

    /// <summary>
    /// The direction from element toward this one; the larger axis wins.
    /// </summary>
    public Direction DirectionFromElement(MapElement element)
    {
        Vector2 d = MapPosition - element.MapPosition;
        if (Mathf.Abs(d.x) > Mathf.Abs(d.y))
        {
            return d.x > 0 ? Direction.Right : Direction.Left;
        }
        return d.y > 0 ? Direction.Up : Direction.Down;
    }
}
