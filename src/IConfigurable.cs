/// <summary>
/// Contract for an object that returns its level entry as an ElementConfig.
/// </summary>
public interface IConfigurable
{
    ElementConfig GetConfig();
}
