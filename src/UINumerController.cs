using UnityEngine;

/// <summary>   
/// 显示数字
/// </summary>
public class UINumerController : MonoBehaviour {
    private UISprite sprite;

    /// <summary>
    /// 设置数字
    /// </summary>
    /// <param name="i"></param>
    public void setNumber(int i)
    {
        // The sprite is looked up once, on first use.
        if (sprite==null)
        {
            sprite = gameObject.GetComponent<UISprite>();
        }
        // Sprite names are "shuzi" plus the number, so each value needs a matching sprite in the
        // atlas.
        sprite.spriteName = "shuzi"+i;
    }
}
