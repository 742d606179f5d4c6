/*
 * Map element holding a serialized list of bars, read through Bars.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lever : MapElement
{
    [SerializeField] private List<Bars> bars;

    public List<Bars> Bars { get { return bars; } }
}
