using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Node[,] nodes;

    /// <summary>
    /// Makes a path-search node for every field of the built map.
    /// </summary>
    public void InitPathfinding()
    {
        Field[,] map = LevelMap.Instance.Map;
        nodes = new Node[map.GetLength(0), map.GetLength(1)];
        for (int x = 0; x < map.GetLength(0); x++)
        {
            for (int y = 0; y < map.GetLength(1); y++)
            {
                if (map[x, y] != null)
                {
                    nodes[x, y] = new Node(map[x, y]);
                }
            }
        }
    }

    /// <summary>
    /// Breadth-first search from the player over free fields, one step up, down, left or right;
    /// the positions from the first step to target, empty when target can't be reached.
    /// </summary>
    public List<Vector2> FindPath(Vector2 target)
    {
        Node start = nodes[(int)LevelMap.Player.MapPosition.x, (int)LevelMap.Player.MapPosition.y];
        start.parent = null;
        var visited = new HashSet<Node> { start };
        var queue = new Queue<Node>(visited);
        var path = new List<Vector2>();
        while (queue.Count > 0)
        {
            Node node = queue.Dequeue();
            if (node.field.MapPosition == target)
            {
                for (; node != start; node = node.parent)
                {
                    path.Insert(0, node.field.MapPosition);
                }
                return path;
            }
            foreach (Direction direction in System.Enum.GetValues(typeof(Direction)))
            {
                Vector2 p = node.field.MapPosition + Formatter.directionToVec2(direction);
                if (p.x < 0 || p.y < 0 || p.x >= nodes.GetLength(0) || p.y >= nodes.GetLength(1))
                {
                    continue;
                }
                Node next = nodes[(int)p.x, (int)p.y];
                if (next != null && !visited.Contains(next) && !next.field.IsOccupied())
                {
                    next.parent = node;
                    visited.Add(next);
                    queue.Enqueue(next);
                }
            }
        }
        return path;
    }
}
