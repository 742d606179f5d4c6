/// <summary>
/// A map element with no members; the scene's prefab turns its occupiesField off.
/// </summary>
public class TreasureHolder : MapElement
{
}
