// Stand-in for the NGUI plug-in's UICheckbox. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// A checkbox or, with radioButtonRoot set, a radio button. It starts as startsChecked. A click
/// (the OnClick message) toggles it, except that a click never unchecks a radio button; checking one
/// unchecks every other checkbox under the same root. Put UICheckbox before the scripts that read
/// isChecked in OnClick, so it has changed when they run.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public Transform radioButtonRoot;

    private bool mChecked;
    private bool mStarted = false;

    public bool isChecked
    {
        get { return mStarted ? mChecked : startsChecked; }
        set { Set(value); }
    }

    void Start()
    {
        if (!mStarted)
        {
            Set(startsChecked);
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = radioButtonRoot != null || !isChecked;
        }
    }

    private void Set(bool state)
    {
        mStarted = true;
        if (mChecked == state)
        {
            return;
        }
        mChecked = state;
        if (state && radioButtonRoot != null)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                {
                    cb.Set(false);
                }
            }
        }
    }
}
