// Stand-in for the NGUI plug-in's UITable. This is this project's own code, written from the
// game's calls; it is not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in a table, in child order, when repositionNow is set. Each child
/// is measured by the widgets under it (UIWidget.printedSize, placed by their pivots); a column is
/// as wide as its widest child and a row as tall as its tallest. Rows go down from y = 0, columns
/// go right from x = 0, with padding on every side of a cell; each child's top-left corner is put
/// at its cell's top-left corner, its z kept. columns = children per row (0 = all in one row).
/// </summary>
public class UITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = new Vector2(0f, 0f);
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
        List<Transform> children = new List<Transform>();
        List<float[]> bounds = new List<float[]>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                float[] b = { float.MaxValue, float.MaxValue, float.MinValue, float.MinValue };
                Measure(t, 0f, 0f, 1f, 1f, b, true);
                if (b[0] > b[2])
                {
                    b = new float[] { 0f, 0f, 0f, 0f };
                }
                children.Add(t);
                bounds.Add(b);
            }
        }
        int perRow = columns > 0 ? columns : System.Math.Max(children.Count, 1);
        int rows = (children.Count + perRow - 1) / perRow;
        float[] colWidth = new float[perRow];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < children.Count; i++)
        {
            float[] b = bounds[i];
            colWidth[i % perRow] = System.Math.Max(colWidth[i % perRow], b[2] - b[0]);
            rowHeight[i / perRow] = System.Math.Max(rowHeight[i / perRow], b[3] - b[1]);
        }
        float y = 0f;
        for (int row = 0; row < rows; row++)
        {
            float x = 0f;
            for (int col = 0; col < perRow && row * perRow + col < children.Count; col++)
            {
                Transform t = children[row * perRow + col];
                float[] b = bounds[row * perRow + col];
                t.localPosition = new Vector3(x + padding.x - b[0], y - padding.y - b[3], t.localPosition.z);
                x += colWidth[col] + 2f * padding.x;
            }
            y -= rowHeight[row] + 2f * padding.y;
        }
    }

    /// <summary>
    /// Grows b (xMin, yMin, xMax, yMax, relative to the measured child's position, in the table's
    /// units) by the widgets on t and under it. (x, y) is t's parent's origin and (sx, sy) its scale.
    /// </summary>
    private static void Measure(Transform t, float x, float y, float sx, float sy, float[] b, bool isTableChild)
    {
        if (!isTableChild)
        {
            x += t.localPosition.x * sx;
            y += t.localPosition.y * sy;
        }
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
        {
            Vector2 size = w.printedSize;
            float width = size.x * sx;
            float height = size.y * sy;
            int p = (int)w.pivot;
            float left = x - width * (p % 3) * 0.5f;
            float top = y + height * (p / 3) * 0.5f;
            b[0] = System.Math.Min(b[0], left);
            b[1] = System.Math.Min(b[1], top - height);
            b[2] = System.Math.Max(b[2], left + width);
            b[3] = System.Math.Max(b[3], top);
        }
        sx *= t.localScale.x;
        sy *= t.localScale.y;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf)
            {
                Measure(c, x, y, sx, sy, b, false);
            }
        }
    }
}
