/// <summary>
/// A stage object that picks a new look when its stage is reused.
/// </summary>
public interface ChangeAnimationWhenCalled
{
    void ChangeAnimation();
}
