// Replaces NGUI's UIGrid and UITable: Reposition lays the children out in order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool sorted, hideInactive = true, repositionNow;

    public void AddChild(Transform t)
    {
        t.parent = transform;
        Reposition();
    }

    public void RemoveChild(Transform t)
    {
        t.parent = null;
        Reposition();
    }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Cell i goes to column i % maxPerLine and row i / maxPerLine (swapped when vertical).
    public void Reposition()
    {
        List<Transform> list = Children(transform, sorted, hideInactive);
        for (int i = 0; i < list.Count; i++)
        {
            int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
            if (arrangement == Arrangement.Vertical) { int s = a; a = b; b = s; }
            list[i].localPosition = new Vector3(cellWidth * a, -cellHeight * b, list[i].localPosition.z);
        }
    }

    // The children to lay out: in hierarchy order, or by name when sorted.
    internal static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((x, y) => string.CompareOrdinal(x.name, y.name));
        return list;
    }
}

// Cells are as large as the widgets of each child, columns per row (0: one row), padded.
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding;
    public bool sorted, hideInactive = true;

    public void Reposition()
    {
        float x = 0f, y = 0f, rowHeight = 0f;
        int col = 0;
        foreach (Transform t in UIGrid.Children(transform, sorted, hideInactive))
        {
            float w = 0f, h = 0f;
            foreach (UIWidget widget in t.GetComponentsInChildren<UIWidget>())
            {
                w = Mathf.Max(w, widget.width);
                h = Mathf.Max(h, widget.height);
            }
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            x += w + 2f * padding.x;
            rowHeight = Mathf.Max(rowHeight, h + 2f * padding.y);
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}
