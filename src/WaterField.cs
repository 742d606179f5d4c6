/// <summary>
/// A field type with no members of its own; Cell prints it as '~'.
/// </summary>
public class WaterField : Field
{
}
