// Stand-in for the NGUI plug-in's UIGrid. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using UnityEngine;

/// <summary>
/// Lays its active children out in cells, in child order, when repositionNow is set: the first
/// child at (0, 0), then along the line (x grows by cellWidth when Horizontal, y falls by
/// cellHeight when Vertical), starting a new line after maxPerLine children (0 = one line).
/// Each child keeps its z.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Places the active children now.
    /// </summary>
    public void Reposition()
    {
        int along = 0;
        int line = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            float z = t.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(cellWidth * along, -cellHeight * line, z);
            }
            else
            {
                t.localPosition = new Vector3(cellWidth * line, -cellHeight * along, z);
            }
            along++;
            if (maxPerLine > 0 && along >= maxPerLine)
            {
                along = 0;
                line++;
            }
        }
    }
}
