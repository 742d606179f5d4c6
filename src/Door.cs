/*
 * Handles the level exit and fades music by the player's distance. Interact mutes the music, plays
 * a creak and the open animation, then waits twice the open clip's length before reporting the
 * level complete. OnElemMoved, subscribed only while enabled, adjusts the music volume each time
 * an element moves.
 */
using CommonEngine.ScriptableObjects;
using System.Collections;
using UnityEngine;

public class Door : MapElement
{
    [SerializeField] private AudioObject doorCreekSound;

    private void OnEnable()
    {
        LevelMap.OnElementMoved += OnElemMoved;
    }

    private void OnDisable()
    {
        LevelMap.OnElementMoved -= OnElemMoved;
    }

    public override void Interact()
    {
        if (CanInteract())
        {
            SoundManager.Instance.SetMusicVolume(0f);
            SoundManager.Instance.PlayFX(doorCreekSound, false, 0.5f);
            ElementAnimator elemAnimator = GetComponent<ElementAnimator>();
            elemAnimator.HandleDoorOpen();
            LevelMap.Player.Animator.SetState(AnimState.idle);
            float animLength = elemAnimator.GetClipLenghtByName("DoorOpen");
            StartCoroutine(DelayOnLevelComplete(animLength * 2));
        }
        else
        {
            LevelMap.Player.OnInteractionEnd();
        }
    }

    /// <summary>
    /// Ends the interaction by handing control straight back to the player.
    /// </summary>
    public override void OnInteractionEnd()
    {
        LevelMap.Player.OnInteractionEnd();
    }

    private void OnElemMoved()
    {
        // Distance is measured in map units. Up to 1 gives 25% of the default volume, up to 2
        // gives 60%, and up to 3 restores the default. Beyond 3 the volume is left unchanged; for
        // example, a diagonal neighbour at about 1.41 gets 60%.
        if ((MapPosition - LevelMap.Player.MapPosition).magnitude <= 1f)
        {
            SoundManager.Instance.SetMusicVolume(SoundManager.Instance.DefaultMusicVolume * 0.25f);
        }
        else if ((MapPosition - LevelMap.Player.MapPosition).magnitude <= 2f)
        {
            SoundManager.Instance.SetMusicVolume(SoundManager.Instance.DefaultMusicVolume * 0.6f);
        }
        else if ((MapPosition - LevelMap.Player.MapPosition).magnitude <= 3f)
        {
            SoundManager.Instance.SetMusicVolume(SoundManager.Instance.DefaultMusicVolume);
        }
    }

    IEnumerator DelayOnLevelComplete(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameplayManager.Instance.OnLevelComplete();
    }
}
