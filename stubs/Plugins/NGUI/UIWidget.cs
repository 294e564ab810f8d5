// Stand-in for the NGUI plug-in's UIWidget. This is this project's own code, written from the
// game's calls; it is not NGUI's code. Nothing is drawn: a widget keeps what the game sets.
using UnityEngine;

/// <summary>
/// Base of the drawn NGUI parts: keeps the tint, the alpha and the pivot.
/// </summary>
public class UIWidget : MonoBehaviour
{
    /// <summary>
    /// The point of the widget that its transform's position marks.
    /// </summary>
    public enum Pivot
    {
        Left,
        Center,
        Right,
    }

    private Color mColor = Color.white;
    private Pivot mPivot = Pivot.Center;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>
    /// The alpha of the tint.
    /// </summary>
    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    /// <summary>
    /// Size in the parent's units, used by UITable to measure its rows. A widget's size is its
    /// transform's scale (NGUI 2.x sizes sprites and textures by localScale); UILabel overrides it.
    /// </summary>
    public virtual Vector2 printedSize
    {
        get { return new Vector2(transform.localScale.x, transform.localScale.y); }
    }
}
