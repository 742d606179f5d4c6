/// <summary>
/// Contract for switching an object's highlight on or off.
/// </summary>
public interface IHighlighter
{
    void SetHighlight(bool highlighted);
}
