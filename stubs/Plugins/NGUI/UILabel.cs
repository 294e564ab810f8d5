// Stand-in for the NGUI plug-in's UILabel. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A text widget. It keeps its text and effect and reports the size the text would print at.
/// </summary>
public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    private string mText = string.Empty;
    private Effect mEffect = Effect.None;
    private Color mEffectColor = Color.black;

    /// <summary>
    /// The label's text; setting null clears it.
    /// </summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Effect effectStyle
    {
        get { return mEffect; }
        set { mEffect = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    /// <summary>
    /// Printed size of the text in the parent's units. The label's localScale is its font size in
    /// pixels (as in NGUI 2.x), and every character prints half as wide as it is tall, so
    /// width = the longest line's character count × 0.5 × localScale.x and
    /// height = the number of lines × localScale.y. Colour codes ([rrggbb], [-]) do not print.
    /// An empty label is (0, 0).
    /// </summary>
    public Vector2 labelSizePixel
    {
        get
        {
            string printed = Regex.Replace(mText, @"\[[0-9a-fA-F]{6}\]|\[-\]", string.Empty);
            if (printed.Length == 0)
            {
                return new Vector2(0f, 0f);
            }
            string[] lines = printed.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                if (line.Length > longest)
                {
                    longest = line.Length;
                }
            }
            Vector3 scale = transform.localScale;
            return new Vector2(longest * 0.5f * scale.x, lines.Length * scale.y);
        }
    }

    public override Vector2 printedSize
    {
        get { return labelSizePixel; }
    }
}
