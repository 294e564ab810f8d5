// Stand-in for the NGUI plug-in's UIPanel. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// Marks the object whose widgets NGUI draws together. Nothing is drawn here.
/// </summary>
public class UIPanel : MonoBehaviour
{
}
