/// <summary>
/// Player animation states; PlayerAnimator sends idle as 0 and push as 1.
/// </summary>
public enum AnimState { idle, push }
