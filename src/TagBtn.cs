/// <summary>
/// Seven tab buttons numbered by position, btn1 as 0 through btn7 as 6.
/// </summary>
public enum TagBtn{
    btn1,
    btn2,
    btn3,
    btn4,
    btn5,
    btn6,
    btn7
}
