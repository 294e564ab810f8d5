// Stand-in for the NGUI plug-in's UICamera (its input dispatcher). This is this project's own code,
// not NGUI's: there is no camera or screen here, so the host and the tests name the touched object
// and these two calls send what NGUI would send to it.
using UnityEngine;

/// <summary>
/// Sends NGUI's touch messages to an object, as a touch on it would. NGUI only hits objects that
/// are active and have an enabled collider; any other object gets nothing and the call returns false.
/// </summary>
public class UICamera : MonoBehaviour
{
    /// <summary>
    /// A tap: sends OnClick. False when the object cannot be hit.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (!CanHit(go))
        {
            return false;
        }
        go.SendMessage("OnClick");
        return true;
    }

    /// <summary>
    /// A touch going down (pressed true) or up (false): sends OnPress(pressed). False when the
    /// object cannot be hit.
    /// </summary>
    public static bool Press(GameObject go, bool pressed)
    {
        if (!CanHit(go))
        {
            return false;
        }
        go.SendMessage("OnPress", pressed);
        return true;
    }

    private static bool CanHit(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        Collider col = go.GetComponent<Collider>();
        return col != null && col.enabled;
    }
}
