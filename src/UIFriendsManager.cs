/// <summary>
/// Declares a parameterless callback delegate that returns nothing.
/// </summary>
public delegate void FriendManagerDelegate();
