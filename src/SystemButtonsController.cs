/*
 * On Escape, which Unity also raises for the Android back button, moves the current Android
 * activity to the background through moveTaskToBack instead of closing it.
 */
using UnityEngine;

public class SystemButtonsController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
                activity.Call<bool>("moveTaskToBack", true);
            }
        }
    }
}
