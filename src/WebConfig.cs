[System.Serializable]
public class WebConfig : ElementConfig
{
    /// <summary>
    /// Index into the web's sprites.
    /// </summary>
    public int spriteIndex;
}
