using UnityEngine;

/// <summary>
/// Rotates the sprite child clockwise one step per state change.
/// </summary>
public class CircleLeverAnimator : ElementAnimator {

    [SerializeField]
    private float fullRotationTime = 4;

    private Transform spriteTransform;

    protected override void Awake()
    {
        spriteTransform = transform.Find("sprite");
    }


    public void handleCircleLeverStateChange(int stateCount) {        
        // One step is 360 / stateCount degrees, e.g. 4 states give 90.
        float rotationAngle = 360f / stateCount;
        StartCoroutine(rotationAnimation(rotationAngle));
    }

    public void setStateImmediate(int state, int stateCount) {
        // Sets absolute rotation clockwise by state, as the animated steps turn, e.g. state 1 of 4
        // gives -90 (read back as 270).
        float rotationAngle = -state * 360f / stateCount;
        spriteTransform.eulerAngles = new Vector3(0, 0, rotationAngle);
    }

    private System.Collections.IEnumerator rotationAnimation(float rotationAngle) {
    
        // The target angle is taken up front so the final snap corrects drift.
        float destZRot = spriteTransform.eulerAngles.z - rotationAngle;

        // Reduces to 360 / fullRotationTime degrees per second, e.g. 90 deg/s at 4 s, so a 90
        // degree step lasts one second.
        float rotationStep = rotationAngle / (fullRotationTime * rotationAngle/360);  //Degree per second
        float rotationLeft = rotationAngle;
        while(rotationLeft > rotationStep*Time.deltaTime) {
        
            spriteTransform.Rotate(0, 0, -rotationStep*Time.deltaTime);
            rotationLeft -= rotationStep*Time.deltaTime;

            yield return null;
        }
        //Just in case we lose part of final rotation to losy fps
        spriteTransform.eulerAngles = new Vector3(0, 0, destZRot);
    }
}
