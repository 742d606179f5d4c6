/// <summary>
/// Writes the player's state and push direction as Animator integers; HandleRockPushDirection also
/// switches the state to push.
/// </summary>
public class PlayerAnimator : ElementAnimator
{
    public void SetState(AnimState state)
    {
        animator.SetInteger("State", (int)state);
    }

    public void HandleRockPushDirection(Direction direction)
    {
        animator.SetInteger("Direction", (int)direction);
        SetState(AnimState.push);
    }
}
