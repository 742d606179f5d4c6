public class Player : MapElement
{
    public PlayerAnimator Animator { get { return GetComponent<PlayerAnimator>(); } }

    /// <summary>
    /// Control is back with the player, who stands idle.
    /// </summary>
    public override void OnInteractionEnd()
    {
        Animator.SetState(AnimState.idle);
    }
}
