/*
 * Serializable circle lever entry holding a state count and one list of bar positions for each of
 * four states, barsState0 to barsState3. The parameterless constructor leaves every list empty
 * rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CircleLeverConfig : ElementConfig
{
    public int statesCount;
    public List<Vector2> barsState0 = new List<Vector2>();
    public List<Vector2> barsState1 = new List<Vector2>();
    public List<Vector2> barsState2 = new List<Vector2>();
    public List<Vector2> barsState3 = new List<Vector2>();

    public CircleLeverConfig() { }

    /// <summary>
    /// Stores the given lists as they are, so a null argument leaves that state's list null.
    /// </summary>
    public CircleLeverConfig(Vector2 pos, int statesCount, List<Vector2> barsState0, List<Vector2> barsState1, List<Vector2> barsState2, List<Vector2> barsState3)
    {
        this.pos = pos;
        this.statesCount = statesCount;
        this.barsState0 = barsState0;
        this.barsState1 = barsState1;
        this.barsState2 = barsState2;
        this.barsState3 = barsState3;
    }
}
