// Stand-in for the NGUI plug-in's UITexture. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// A widget that shows a whole texture through its material.
/// </summary>
public class UITexture : UIWidget
{
    private Texture mTexture;
    private Material mMaterial;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    /// <summary>
    /// The widget's material; a blank one is made on first use when none was set.
    /// </summary>
    public Material material
    {
        get
        {
            if (mMaterial == null)
            {
                mMaterial = new Material(string.Empty);
            }
            return mMaterial;
        }
        set { mMaterial = value; }
    }
}
