/*
 * Component that only carries a public teleportation flag.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool teleportation;
}
