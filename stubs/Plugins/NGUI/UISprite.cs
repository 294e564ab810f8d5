// Stand-in for the NGUI plug-in's UISprite. This is this project's own code, written from the
// game's calls; it is not NGUI's code.

/// <summary>
/// A sprite from an atlas, named by spriteName; fillAmount is the shown fraction (0..1).
/// </summary>
public class UISprite : UIWidget
{
    private string mSpriteName = string.Empty;
    private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = System.Math.Clamp(value, 0f, 1f); }
    }
}
