/// <summary>
/// A map element with no members of its own; Cell prints it as 'E'.
/// </summary>
public class EvilLaserSource : MapElement
{
}
