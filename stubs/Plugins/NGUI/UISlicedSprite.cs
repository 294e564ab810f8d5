// Stand-in for the NGUI plug-in's UISlicedSprite. This is this project's own code, written from
// the game's calls; it is not NGUI's code.

/// <summary>
/// A nine-sliced sprite; it keeps the same values as UISprite.
/// </summary>
public class UISlicedSprite : UISprite
{
}
