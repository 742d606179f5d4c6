using CommonEngine.Utils;
using UnityEngine;

public class LevelMap : MonoBehaviourSingleton<LevelMap>
{
    public static Player Player { get; private set; }
    public static System.Action OnElementMoved;

    private Field[,] map;

    private void Awake()
    {
        Player = FindObjectOfType<Player>();
    }

    public void InitSize(Vector2 size)
    {
        map = new Field[(int)size.x, (int)size.y];
    }

    public Field[,] Map { get { return map; } }

    /// <summary>
    /// The cell's Field if it is a T, else the element on that field if it is a T, else null.
    /// </summary>
    public T GetElement<T>(Vector2 pos) where T : MapElement
    {
        Field field = map[(int)pos.x, (int)pos.y];
        if (field is T)
        {
            return field as T;
        }
        return field != null ? field.ElemOnField as T : null;
    }
}
