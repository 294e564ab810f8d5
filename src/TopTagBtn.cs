/// <summary>
/// Two top tab buttons by position: TopLastActivityBtn 0, TopCurrentActivityBtn 1.
/// </summary>
public enum TopTagBtn{
    TopLastActivityBtn,
    TopCurrentActivityBtn,

}
