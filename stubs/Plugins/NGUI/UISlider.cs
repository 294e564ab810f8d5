// Stand-in for the NGUI plug-in's UISlider. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// A progress bar or slider; sliderValue is its fill between 0 and 1.
/// </summary>
public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = System.Math.Clamp(value, 0f, 1f); }
    }
}
