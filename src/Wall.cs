/*
 * Plain component for walls; unlike the map elements, it does not derive from MapElement.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
}
