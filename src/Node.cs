/// <summary>
/// Wraps a Field with a parent link for following back through nodes.
/// </summary>
public class Node
{
    public Field field;
    public Node parent;
    public Node(Field field)
    {
        this.field = field;
    }
}
