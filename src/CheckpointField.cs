/// <summary>
/// A field type with no members of its own; Cell prints it as 'C'.
/// </summary>
public class CheckpointField : Field
{
}
