/*
 * Sets the PlayerController's teleportation to the opposite of this object's Toggle, so a checked
 * toggle turns teleportation off.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeleportationToggle : MonoBehaviour {

    public void onValueChange() {
        FindObjectOfType<PlayerController>().teleportation = !GetComponent<Toggle>().isOn;
    }
}
