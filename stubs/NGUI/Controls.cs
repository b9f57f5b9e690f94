// Replaces NGUI's UIButton, UIToggle, UIInput, UISlider, UIEventListener, UIScrollView and UIAnchor: they keep their values.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string hoverSprite, pressedSprite, disabledSprite;
    bool mEnabled = true;
    string mNormalSprite;

    public bool isEnabled { get { return mEnabled; } set { mEnabled = value; Show(); } }
    public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; Show(); } }

    // The button's own sprite shows the sprite of its state: disabledSprite when disabled, if set.
    void Show()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null) return;
        if (mNormalSprite == null) mNormalSprite = sprite.spriteName;
        sprite.spriteName = mEnabled || string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite;
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool isSelected;
    string mValue = "";

    // The typed text, shown by the input's label.
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

// Holds the handlers that code attaches to an object; NGUI's OnPress message calls onPress.
public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public BoolDelegate onPress;

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UIScrollView : MonoBehaviour
{
    // Nothing is drawn or dragged here, so the view has no scroll offset to reset.
    public void ResetPosition() { }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
