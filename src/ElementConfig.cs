/*
 * Base of the serializable level entries; each one carries the element's map position.
 */
using UnityEngine;

[System.Serializable]
public class ElementConfig
{
    public Vector2 pos;
}
