// Replaces NGUI's NGUITools: the helpers that the game calls.
using UnityEngine;

public static class NGUITools
{
    // The world-space midpoints of the left, top, right and bottom edges of an orthographic camera's view.
    public static Vector3[] GetSides(Camera cam)
    {
        float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
        Transform t = cam.transform;
        return new Vector3[]
        {
            t.position + t.rotation * new Vector3(-w, 0f, 0f), t.position + t.rotation * new Vector3(0f, h, 0f),
            t.position + t.rotation * new Vector3(w, 0f, 0f), t.position + t.rotation * new Vector3(0f, -h, 0f),
        };
    }
}
