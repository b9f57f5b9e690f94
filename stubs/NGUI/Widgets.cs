// Replaces NGUI's UIWidget, UILabel, UISprite, UITexture, UIAtlas, UISpriteData and UISpriteAnimation: nothing is drawn, widgets keep their values.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    /// <summary>
    /// Plain fields here keep any value, zero or negative included; NGUI's width and height setters
    /// raise a value below the widget's minimum size to that minimum and mark the widget for
    /// rebuilding.
    /// </summary>
    public int width = 100, height = 100;
    public float aspectRatio = 1f;

    // The nearest widget above this one.
    public UIWidget parent { get { return transform.parent == null ? null : transform.parent.GetComponentInParent<UIWidget>(); } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;

    public UISpriteData GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int width, height;
}

// Shows, on the UISprite beside it, the atlas's sprites whose names start with namePrefix, in name order.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    bool mActive = true;
    float mTime;

    public bool isPlaying { get { return mActive; } }

    public void Play()
    {
        if (!mActive) mTime = 0f;
        mActive = true;
    }

    public void ResetToBeginning()
    {
        mTime = 0f;
        Show();
    }

    void Update()
    {
        if (!mActive) return;
        mTime += Time.deltaTime;
        Show();
    }

    void Show()
    {
        UISprite sprite = GetComponent<UISprite>();
        List<string> names = new List<string>();
        if (sprite != null && sprite.atlas != null)
            foreach (UISpriteData d in sprite.atlas.spriteList)
                if (d.name.StartsWith(namePrefix)) names.Add(d.name);
        names.Sort(string.CompareOrdinal);
        int i = (int)(mTime * framesPerSecond);
        if (i >= names.Count && !loop)
        {
            mActive = false;
            i = names.Count - 1;
        }
        if (names.Count > 0) sprite.spriteName = names[i % names.Count];
    }
}
