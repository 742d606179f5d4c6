using UnityEngine;

public class ElementAnimator : MonoBehaviour
{
    protected Animator animator;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void HandleDoorOpen()
    {
        animator.SetTrigger("DoorOpen");
    }

    /// <summary>
    /// The length of the controller's clip of that name; 0 when it has none.
    /// </summary>
    public float GetClipLenghtByName(string name)
    {
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip.name == name)
            {
                return clip.length;
            }
        }
        return 0f;
    }
}
