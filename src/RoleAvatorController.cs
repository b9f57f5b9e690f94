/*
 * Drives a character avatar built from tk2d sprites and an Animator. init lazily wires up the
 * Animator, animation event forwarding and the shake controller, and records the rest pose of each
 * non-"ae-" transform by its name. Turning left or right rotates the avatar's parent about Y,
 * switches the clip between plain and "_L" names, and mirrors child depth once for each change of
 * side. reset clears spawned effects under "ae-" slots and restores facing, pose, speed and
 * colour. The facing, layer and colour methods call init first, so they can run before any
 * explicit setup.
 */
using UnityEngine;
using FennoDex.Controller;
using System.Collections.Generic;
using FennoDex.Animation;
using FennoDex.Util;
using FennoDex.Cache;

public class RoleAvatorController : UpdateAvatorController
{
    /// <summary>
    /// Objects that are counter-rotated when the avatar faces right; convertZ also skips them and
    /// their whole subtrees.
    /// </summary>
    public List<GameObject> doNotRatate;
    public delegate void CALLBACK(string e);
    private ShakeController shakeCtrl;
    private tk2dSprite[] cacheSprite;
    private Tk2dSpriteColorAnimation[] cacheColorAnimation;
    /// <summary>
    /// 动画播放回调
    /// </summary>
    public CALLBACK animationCallback
    {
        get;
        set;
    }
    public Animator animator
    {
        get;
        private set;
    }
    public bool isRight { get; set; }
    public string baseAnimation { get; set; }

    /// <summary>
    /// 播放倍率
    /// </summary>
    public float rate { get; set; }
    bool inited;
    private string handleFunctionName = string.Empty;
    /// <summary>
    /// These maps are keyed by GameObject name and filled with Dictionary.Add, so two non-"ae-"
    /// objects with the same name in the tree throw on the first init.
    /// </summary>
    Dictionary<string, Vector3> cachePositionMap = new Dictionary<string, Vector3>();
    Dictionary<string, Quaternion> cacheRotationMap = new Dictionary<string, Quaternion>();
    Dictionary<string, Vector3> cacheScaleMap = new Dictionary<string, Vector3>();
    public GameObject getAnimationObject()
    {
        return avatorObj;
    }

    public Animator getAnimator()
    {
        return animator;
    }

    /// <summary>
    /// The setup block runs only while animator is still null, but the sprite list is refreshed on
    /// every call. The result is true only on the first call.
    /// </summary>
    public virtual bool init()
    {
        if (animator == null)
        {
            animator = avatorObj.GetComponent<Animator>();
            ((AnimationEventListener)avatorObj.GetComponent<AnimationEventListener>()).callback = handleAnimationEvent;
            shakeCtrl = base.gameObject.GetComponent<ShakeController>();
            if (shakeCtrl != null)
            {
                shakeCtrl.shakeObject = avatorObj;
            }
            // Records the pose as it is at first init, and resetTransform later restores that
            // pose.
            cacheTransform(base.gameObject.transform);
            cacheColorAnimation = base.gameObject.GetComponentsInChildren<Tk2dSpriteColorAnimation>();

        }
        cacheSprite = base.gameObject.GetComponentsInChildren<tk2dSprite>();
        if (inited)
        {
            return false;
        }
        inited = true;
        return true;
    }


    private void cacheTransform(Transform t)
    {
        // The whole subtree is skipped, not just this node, so effect slots and their spawned
        // children are never recorded.
        if (t.gameObject.name.StartsWith("ae-"))
        {
            return;
        }
        cachePositionMap.Add(t.gameObject.name, t.localPosition);
        cacheRotationMap.Add(t.gameObject.name, t.localRotation);
        cacheScaleMap.Add(t.gameObject.name, t.localScale);
        for (int i = 0; i < t.childCount; i++)
        {
            cacheTransform(t.GetChild(i));
        }
    }

    private void resetTransform(Transform t)
    {
        // Any other name that was not recorded at init, such as an object added later, throws
        // KeyNotFoundException here.
        if (t.gameObject.name.StartsWith("ae-") || t.gameObject.name.Equals("CacheAnchor"))
        {
            return;
        }
        Vector3 pos = cachePositionMap[t.gameObject.name];
        Quaternion rotation = cacheRotationMap[t.gameObject.name] ;
        Vector3 scale = cacheScaleMap[t.gameObject.name] ;
        t.localPosition = pos;
        t.localRotation = rotation;
        t.localScale = scale;
        for (int i = 0; i < t.childCount; i++)
        {
            resetTransform(t.GetChild(i));
        }
    }

    public void shake(Vector3 forcePos)
    {
        if (shakeCtrl != null)
        {
            shakeCtrl.shake(forcePos);
        }
    }

    /// <summary>
    /// Only children of "ae-" slots are removed; the slot objects themselves stay. turnLeftImpl
    /// also sets isRight to false and undoes the depth mirroring before the recorded pose is
    /// applied.
    /// </summary>
    public override void reset()
    {
        foreach (GameObjectCollectionItem temp in gameObjectParam.param)
        {
            if (temp.key.StartsWith("ae-") && temp.obj != null)
            {
                Transform effectTrans = temp.obj.transform;
                for (int ii = 0; ii < temp.obj.transform.childCount; ii++)
                {
                    GameObject go = effectTrans.GetChild(ii).gameObject;
                    // Names with these prefixes are handed to removeEffect, which does nothing
                    // here; other children go back to the "Global" cache if they came from it, or
                    // are destroyed otherwise.
                    if (go.name.StartsWith("ball-") || go.name.StartsWith("emit-") || go.name.StartsWith("beat-"))
                    {
                        removeEffect(go.name, go);
                    }
                    else if (CacheManager.isCacheObject(go))
                    {
                        CacheManager.unloadGameObject("Global", go.name, go);
                    }
                    else
                    {
                        Object.Destroy(go);
                    }
                }
            }
        }
        this.turnLeftImpl();
        resetTransform(base.gameObject.transform);
        rate = 1.0f;
        resetAvatorColor(base.gameObject);
        FlashController[] flashs = base.gameObject.GetComponents<FlashController>();
        foreach (FlashController t in flashs)
        {
            t.stop();
        }
    }

    public void playAnimation()
    {
        // A clip name starting with "null" means no animation, and the Animator is left as it is.
        if (!baseAnimation.StartsWith("null"))
        {
            animator.enabled = true;
            animator.speed = rate;
            animator.Play(baseAnimation);
        }
    }

    /// <summary>
    /// Rotates avatorObj's parent 180° about Y, and gives doNotRatate objects -180° so they keep
    /// their look. The clip is replayed on every call, for example "attack" becomes "attack_L" and
    /// an empty name becomes "idle_L", but depth is mirrored only when isRight changes.
    /// </summary>
    public void turnRightImpl()
    {
        init();
        Quaternion r;
        r = new Quaternion();
        r.eulerAngles = new Vector3(0, 180, 0);
        GameObject roleTrans = avatorObj.transform.parent.gameObject;
        roleTrans.transform.localRotation = r;
        Quaternion rq2;
        rq2 = new Quaternion();
        rq2.eulerAngles = new Vector3(0, -180, 0);
        foreach (GameObject dngo in doNotRatate)
        {
            dngo.transform.localRotation = rq2;
        }
        if (baseAnimation == null || baseAnimation.Equals(string.Empty))
        {
            baseAnimation = "idle_L";
        }
        else if (!baseAnimation.EndsWith("_L"))
        {
            baseAnimation = baseAnimation + "_L";
        }
        animator.speed = rate;
        animator.Play(baseAnimation);
        if (isRight)
        {
            return;
        }
        isRight = true;
        convertZ(roleTrans);
    }

    /// <summary>
    /// The reverse of turnRightImpl: no rotation, and "_L" is stripped, for example "attack_L"
    /// becomes "attack" and an empty name becomes "idle".
    /// </summary>
    public void turnLeftImpl()
    {
        init();
        Quaternion r;
        r = new Quaternion();
        r.eulerAngles = new Vector3(0, 0, 0);
        GameObject roleTrans = avatorObj.transform.parent.gameObject;
        roleTrans.transform.localRotation = r;
        foreach (GameObject dngo in doNotRatate)
        {
            dngo.transform.localRotation = r;
        }
        if (baseAnimation == null || baseAnimation.Equals(string.Empty))
        {
            baseAnimation = "idle";
        }
        else if (baseAnimation.EndsWith("_L"))
        {
            // The "_L" suffix is removed, so a clip like "run_fast_L" becomes "run_fast".
            baseAnimation = baseAnimation.Substring(0, baseAnimation.Length - 2);
        }
        animator.speed = rate;
        animator.Play(baseAnimation);
        if (!isRight)
        {
            return;
        }
        isRight = false;
        convertZ(roleTrans);
    }
    /// <summary>
    /// Negates the local z of go and of each descendant outside doNotRatate subtrees, for example
    /// 0.2 becomes -0.2. Applying it twice restores the original, which is why the turn methods
    /// call it only on a change of side.
    /// </summary>
    public void convertZ(GameObject go)
    {
        init();
        for (int i = go.transform.childCount; i >= 1; i--)
        {
            GameObject cgo = go.transform.GetChild(i - 1).gameObject;
            if (!doNotRatate.Contains(cgo))
            {
                convertZ(cgo);
            }
        }
        Vector3 pos = go.transform.localPosition;
        go.transform.localPosition = new Vector3(pos.x, pos.y, -1 * pos.z);
    }

    /// <summary>
    /// Applies the layer to go and its whole subtree, with no name exclusions.
    /// </summary>
    public void exchangeLayer(GameObject go, int mask)
    {
        init();
        go.layer = mask;

        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }

    public void handleAnimationEvent(string eve)
    {
        if (animationCallback != null)
        {
            animationCallback(eve);
        }
    }

    /// <summary>
    /// Tints every tk2dSprite in the tree except under "ae-" objects, whose whole subtrees keep
    /// their own colours.
    /// </summary>
    public void setAdditiveColor(GameObject go,Color color){
        init();
        if(!go.name.StartsWith("ae-")){
            tk2dSprite s=go.GetComponent<tk2dSprite>();
            if(s!=null){
                s.color=color;
            }
            for (int i = go.transform.childCount; i >= 1; i--)
            {
                setAdditiveColor(go.transform.GetChild(i - 1).gameObject, color);
            }
        }
    }
    public void setAvatorColor(GameObject go, Color color)
    {
        init();
        // The colour animations are turned off so the tint stays until resetAvatorColor turns them
        // back on and restores white.
        foreach (Tk2dSpriteColorAnimation an in cacheColorAnimation)
        {
            an.enabled = false;
        }
        setAdditiveColor(go, color);
    }

    public void resetAvatorColor(GameObject go)
    {
        init();
        foreach (Tk2dSpriteColorAnimation an in cacheColorAnimation)
        {
            an.enabled = true;
        }
        setAdditiveColor(go, Color.white);
    }

    public void setAvatorGrayState(bool isGray)
    {
        // Works on the sprites gathered by the last init and needs init to have run; the colour
        // animations are left as they are. False sets plain white, true sets the other fixed
        // colour.
        for (int i = 0; i < cacheSprite.Length; i++)
        {
            tk2dSprite ss = cacheSprite[i];
            if (isGray)
            {
                ss.color = new Color32(0, 255, 0, 255);
            }
            else
            {
                ss.color = new Color32(255, 255, 255, 255);
            }
        }
    }

    /// <summary>
    /// Extension points: this base class loads no cached effect and removes none, and reset depends
    /// on removeEffect for prefixed effect children.
    /// </summary>
    public virtual GameObject loadCacheEffect(string asset)
    {
        return null;
    }

    public virtual void removeEffect(string asset, GameObject obj)
    {

    }
}
