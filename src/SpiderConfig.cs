/*
 * Serializable spider entry holding a position plus its list of path points.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpiderConfig : ElementConfig
{
    public List<Vector2> pathPoints = new List<Vector2>();
}
