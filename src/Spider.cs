/*
 * A map element whose serialized path points can be read or replaced.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spider : MapElement
{
    [SerializeField] private List<Vector2> pathPoints;

    public List<Vector2> PathPoints { get { return pathPoints; } set { pathPoints = value; } }
}
