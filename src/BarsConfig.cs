/// <summary>
/// Serializable bars entry holding a position, closing direction and opened flag.
/// </summary>
[System.Serializable]
public class BarsConfig : ElementConfig
{
    public Direction closeDirection;
    public bool opened;
}
