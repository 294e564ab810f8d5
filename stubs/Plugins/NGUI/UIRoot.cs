// Stand-in for the NGUI plug-in's UIRoot. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// Marks the top object of the NGUI hierarchy.
/// </summary>
public class UIRoot : MonoBehaviour
{
}
