/// <summary>
/// A map element with no members of its own; Cell prints it as 'K'.
/// </summary>
public class Key : MapElement
{
}
