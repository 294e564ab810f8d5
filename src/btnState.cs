/// <summary>
/// Button states by position: move 0, motionless 1, through comeout 4.
/// </summary>
public enum btnState
{
    move,
    motionless,
    canTouch,
    disappear,
    comeout
}
