/// <summary>
/// A map element with no members of its own; Cell prints it as 'R'.
/// </summary>
public class Rock : MapElement
{
}
