/*
 * Shows a status text sprite with a one-shot animation and returns its GameObject to CacheManager
 * when the animation listener reports the end.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Cache;

public class BattleStateTextController : FrameController
{
    public Animator textAnimator;
    public tk2dSprite textSprite;
    public AnimationEventListener animEventListener;

    public void init(string spriteName, string animName)
    {
        this.transform.rotation = Quaternion.identity;
        textSprite.SetSprite(spriteName);
        textAnimator.Play(animName);
        animEventListener.callback = onAnimFinish;
    }

    public void onAnimFinish(string eve)
    {
        // The object's own name serves as both cache keys when it is returned.
        CacheManager.unloadGameObject(gameObject.name, gameObject.name, gameObject);
    }
}
