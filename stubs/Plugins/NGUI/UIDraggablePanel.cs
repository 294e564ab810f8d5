// Stand-in for the NGUI plug-in's UIDraggablePanel. This is this project's own code, written from
// the game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// A panel whose contents are dragged. A drag ends when the press on the panel is released
/// (OnPress(false), as UICamera sends it), which calls onDragFinished.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;

    private void OnPress(bool isPressed)
    {
        if (!isPressed && onDragFinished != null)
        {
            onDragFinished();
        }
    }
}
