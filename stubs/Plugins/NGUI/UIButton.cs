// Stand-in for the NGUI plug-in's UIButton. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// Marks a clickable NGUI button. The game uses it only as a component to find; the click itself
/// reaches the object's scripts as the OnClick message (see UICamera).
/// </summary>
public class UIButton : MonoBehaviour
{
}
