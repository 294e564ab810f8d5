// Stand-in for the NGUI plug-in's NGUITools helpers. This is this project's own code, written from
// the game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// NGUI's static helpers that the game calls.
/// </summary>
public static class NGUITools
{
    /// <summary>
    /// Copies prefab under parent with a zero local position and rotation, a local scale of one and
    /// the parent's layer. The copy keeps the prefab's active state.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}
