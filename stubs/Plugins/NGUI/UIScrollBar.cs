// Stand-in for the NGUI plug-in's UIScrollBar. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// A scroll bar. scrollValue runs from 0 to 1; each change calls onChange. A drag on the bar starts
/// with OnPress(true) and ends with OnPress(false), as UICamera sends them, and the release calls
/// onDragFinished.
/// </summary>
public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);
    public delegate void OnDragFinished();

    public OnScrollBarChange onChange;
    public OnDragFinished onDragFinished;

    private float mScroll = 0f;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float val = System.Math.Clamp(value, 0f, 1f);
            if (mScroll != val)
            {
                mScroll = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        if (!isPressed && onDragFinished != null)
        {
            onDragFinished();
        }
    }
}
