/*
 * Copies the public color field onto a tk2dSprite on the same GameObject every frame; with no
 * sprite it does nothing.
 */
using UnityEngine;

namespace FennoDex.Animation
{
    /// <summary>
    /// Tk2d精灵对象颜色变化类，如果依附在tk2dSprite对象上，则会实时的改变二维精灵的颜色。
    /// </summary>
    public class Tk2dSpriteColorAnimation : MonoBehaviour
    {
        public Color color;
        private tk2dSprite sprite;

        public Tk2dSpriteColorAnimation()
            : base()
        {
        }


        void Start()
        {
            // The sprite is looked up once, so one added after Start is never coloured.
            sprite = this.gameObject.GetComponent<tk2dSprite>();
        }

        void Update()
        {
            if (sprite != null)
            {
                sprite.color = color;
            }
        }
    }
}
