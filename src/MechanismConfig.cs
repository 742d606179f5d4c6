/*
 * Serializable entry holding a position plus a list of bar positions.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MechanismConfig : ElementConfig
{
    public List<Vector2> bars = new List<Vector2>();
}
