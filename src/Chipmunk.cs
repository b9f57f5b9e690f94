using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

/// <summary>
/// Floating title built from one sprite per character, which rises and fades out, then returns
/// itself to the "Global" cache.
/// </summary>
public class EffectTitleController : FrameController
{
    public tk2dSprite template;

    private string title = string.Empty;
    private Transform myTrans;
    private float timer;
    private tk2dSprite[] childArray;
    public float speed = 180;
    public float time = 1;
    public float indent = 0.8f;
    public bool change = false;
    public string Title
    {
        get
        {
            return title;
        }
        set
        {
            // The setter can run before Start, so the transform is fetched here as well.
            if (myTrans == null)
            {
                myTrans = this.transform;
            }
            myTrans.rotation = Quaternion.identity;
            string title = value;
            // Setting the same text again keeps the existing sprites and position; only a changed
            // title rebuilds them.
            if (!this.title.Equals(title))
            {
                if (childArray != null)
                {
                    foreach (tk2dSprite t in childArray)
                    {
                        Destroy(t.gameObject);
                    }
                }
                this.title = title;
                
                // Each character becomes a sprite named Prefix plus that character, taken from the
                // template's collection; an empty title leaves no children and no offset.
                char[] words = this.title.ToCharArray();
                childArray = new tk2dSprite[words.Length];
                GameObject preObj = null;
                float offset = 0;
                for (int i = 0; i < words.Length; i++)
                {
                    GameObject childObj = new GameObject(i.ToString());
                    childObj.layer = gameObject.layer;
                    childArray[i] = childObj.AddComponent<tk2dSprite>();
                    childArray[i].SetSprite(template.Collection, (Prefix + words[i].ToString()));
                    childObj.transform.parent = myTrans;
                    if (preObj == null)
                    {
                        childObj.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        // The step to the next glyph is the previous glyph's width times indent,
                        // so glyphs overlap. For example, a width of 10 with indent 0.8 puts the
                        // next glyph 8 units along.
                        float  wordWidth = preObj.GetComponent<tk2dSprite>().GetBounds().size.x * this.indent;
                        childObj.transform.localPosition = new Vector3(preObj.transform.localPosition.x + wordWidth, 0, 0);
                        // offset adds up every step except the first glyph's own width. It is the
                        // x of the last glyph's origin, and it is used below to centre the row.
                        offset += wordWidth;
                    }
                    childObj.transform.localRotation = Quaternion.identity;
                    childObj.transform.localScale = Vector3.one;
                    preObj = childObj;
                }
                // Shifting left by half of offset centres the glyph origins on the parent. For
                // three glyphs 8 apart, offset is 16 and the title moves to x = -8.
                myTrans.localPosition = new Vector3(-1 * offset * 0.5f, 0, myTrans.localPosition.z);
            }
        }
    }

    public string Prefix
    {
        get;
        set;
    }

    public void flip()
    {
        // Rotating 180 degrees about Y mirrors the row, so x is negated to keep the title centred
        // on the same spot.
        myTrans.localRotation = LuaUtil.createQuaternion(0, 180, 0);
        myTrans.localPosition = new Vector3(-1 * myTrans.localPosition.x, myTrans.localPosition.y, myTrans.localPosition.z);
    }
    public override void reset()
    {
        timer = 0;
        myTrans.localPosition = Vector3.zero;
       
    }
    void Start()
    {
        myTrans = this.transform;
    }

    void Update()
    {
        // Unscaled time keeps the title moving and fading while the game's time scale is slowed or
        // paused.
        float deltaTime = Time.unscaledDeltaTime;
        timer += deltaTime;
        myTrans.Translate(new Vector3(0, speed * deltaTime, 0));
        // Once time has passed the object goes back to the cache and skips the fade for this
        // frame.
        if (timer > time)
        {
            FennoDex.Cache.CacheManager.unloadGameObject("Global", this.gameObject.name, this.gameObject);
            return;
        }
        // When change is set the title still rises and expires but keeps full alpha.
        if (change)
        {
            return;
        }
        // Alpha falls linearly from 1 toward 0 over time; with time = 1, it is 0.5 at half a
        // second.
        float factor = timer / time;
        foreach (tk2dSprite t in childArray)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, 1 - factor);
        }
    }
}
/// <summary>
/// Moves the colour of every sprite under target from "from" to "to" and back. A full swing takes
/// 1/freq seconds, so freq must be non-zero.
/// </summary>
public class FlashController : MonoBehaviour
{
    public GameObject target;
    public Color from = new Color(1, 1, 1, 1);
    public Color to = new Color(1, 1, 1, 0);
    public float freq;
    public int group=1;
    public float time = -1;
    private bool playing;
    private float timer;
    private bool forward;
    private tk2dSprite[] content;
    public void Start()
    {
        // The sprite list is taken once at Start, so sprites added under target later are not
        // flashed.
        content = target.GetComponentsInChildren<tk2dSprite>();
    }

    public void play()
    {
        if (playing)
        {
            return;
        }
        timer = 0;
        playing = true;
        forward = false;
    }
    public void stop()
    {
        if (!playing)
        {
            return;
        }
        foreach (tk2dSprite t in content)
        {
            // Stopping always restores opaque white, not the "from" colour.
            t.color = new Color(1, 1, 1, 1);
        }
        playing = false;
    }
    void Update()
    {
        if (playing)
        {
            timer += Time.deltaTime;
            if (!forward)
            {
                // factor goes from 0 to 1 over 1/freq seconds; with freq 4, it reaches 1 after
                // 0.25 s.
                float factor = timer / (1.0f / freq);
                foreach (tk2dSprite t in content)
                {
                    t.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor, from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
                }
                // A time of -1 means loop forever. Any other value ends the flash once timer
                // passes it. Because timer is never reset on this path, the colour keeps
                // extrapolating past "to" until then.
                if (time==-1)
                {
                    if (timer >= 1.0f / freq)
                    {
                        timer = 0;
                        forward = true;
                    }
                }else if (timer >time){
                    foreach (tk2dSprite t in content)
                    {
                        t.color = new Color(1, 1, 1, 1);                       
                    }
                    playing = false;
                }
            }
            else
            {
                // Return half of the loop, going from "to" back to "from".
                float factor = timer / (1.0f / freq);
                foreach (tk2dSprite t in content)
                {
                    t.color = new Color(to.r + (from.r - to.r) * factor, to.g + (from.g - to.g) * factor, to.b + (from.b - to.b) * factor, to.a + (from.a - to.a) * factor);
                }
                if (timer >= 1.0f / freq)
                {
                    timer = 0;
                    forward = false;
                }
            }

        }
    }
}
/// <summary>
/// Hero avatar that keeps two pre-built instances of each normal-attack effect, so effects are
/// reused and not instantiated during combat.
/// </summary>
public class HeroAvatorController : RoleAvatorController
{
    public Transform cacheAnchor;
    private Dictionary<string, FennoDex.Cache.CacheObject[]> cacheNormalAttackEffect = new Dictionary<string, FennoDex.Cache.CacheObject[]>();
    public override bool init()
    {
        if (!base.init())
        {
            return false;
        }
        // Each pool holds two inactive copies, named after the asset and parented under
        // cacheAnchor. The names are later used as pool keys by reset in the base class.
        UnityEngine.Object loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", "emit-phy");
        FennoDex.Cache.CacheObject[] cacheArray;
        cacheArray = new FennoDex.Cache.CacheObject[2];
        // Keys must be unique: Dictionary.Add throws if init adds the same asset twice. This is
        // avoided because base.init returns false after the first call.
        cacheNormalAttackEffect.Add("emit-phy", cacheArray);
        for (int i = 0; i < 2; i++)
        {
            GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
            singleCache.name = "emit-phy";
            singleCache.transform.parent = cacheAnchor;
            singleCache.SetActive(false);
            FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
            cacheObj.obj = singleCache;
            cacheObj.inUse = false;
            cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
            cacheArray[i] = cacheObj;
        }
        for (int ii = 1; ii <= 5; ii++)
        {
            string assetName = "emit-" + ii.ToString();
            loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", assetName);
            cacheArray = new FennoDex.Cache.CacheObject[2];
            cacheNormalAttackEffect.Add(assetName, cacheArray);
            for (int i = 0; i < 2; i++)
            {
                GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
                singleCache.name = assetName;
                singleCache.transform.parent = cacheAnchor;
                singleCache.SetActive(false);
                FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
                cacheObj.obj = singleCache;
                cacheObj.inUse = false;
                cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
                cacheArray[i] = cacheObj;
            }
        }
        loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", "emit-rec");
        cacheArray = new FennoDex.Cache.CacheObject[2];
        cacheNormalAttackEffect.Add("emit-rec", cacheArray);
        for (int i = 0; i < 2; i++)
        {
            GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
            singleCache.name = "emit-rec";
            singleCache.transform.parent = cacheAnchor;
            singleCache.SetActive(false);
            FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
            cacheObj.obj = singleCache;
            cacheObj.inUse = false;
            cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
            cacheArray[i] = cacheObj;
        }

        loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", "beat-phy");
        cacheArray = new FennoDex.Cache.CacheObject[2];
        cacheNormalAttackEffect.Add("beat-phy", cacheArray);
        for (int i = 0; i < 2; i++)
        {
            GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
            singleCache.name = "beat-phy";
            singleCache.transform.parent = cacheAnchor;
            singleCache.SetActive(false);
            FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
            cacheObj.obj = singleCache;
            cacheObj.inUse = false;
            cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
            cacheArray[i] = cacheObj;
        }
        for (int ii = 1; ii <= 5; ii++)
        {
            string assetName = "beat-" + ii.ToString();
            loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", assetName);
            cacheArray = new FennoDex.Cache.CacheObject[2];
            cacheNormalAttackEffect.Add(assetName, cacheArray);
            for (int i = 0; i < 2; i++)
            {
                GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
                singleCache.name = assetName;
                singleCache.transform.parent = cacheAnchor;
                singleCache.SetActive(false);
                FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
                cacheObj.obj = singleCache;
                cacheObj.inUse = false;
                cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
                cacheArray[i] = cacheObj;
            }
        }
        loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", "beat-rec");
        cacheArray = new FennoDex.Cache.CacheObject[2];
        cacheNormalAttackEffect.Add("beat-rec", cacheArray);
        for (int i = 0; i < 2; i++)
        {
            GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
            singleCache.name = "beat-rec";
            singleCache.transform.parent = cacheAnchor;
            singleCache.SetActive(false);
            FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
            cacheObj.obj = singleCache;
            cacheObj.inUse = false;
            cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
            cacheArray[i] = cacheObj;
        }
        for (int ii = 1; ii <= 5; ii++)
        {
            string assetName = "ball-" + ii.ToString();
            loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", assetName);
            cacheArray = new FennoDex.Cache.CacheObject[2];
            cacheNormalAttackEffect.Add(assetName, cacheArray);
            for (int i = 0; i < 2; i++)
            {
                GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
                singleCache.name = assetName;
                singleCache.transform.parent = cacheAnchor;
                singleCache.SetActive(false);
                FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
                cacheObj.obj = singleCache;
                cacheObj.inUse = false;
                cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
                cacheArray[i] = cacheObj;
            }
        }
        return true;
    }
    public override GameObject loadCacheEffect(string asset)
    {
        // An unknown asset name throws KeyNotFoundException. When both copies are in use, the
        // result is null and callers must handle it.
        FennoDex.Cache.CacheObject[] cacheArray = cacheNormalAttackEffect[asset];
        GameObject ret=null;
        for (int i = 0; i < 2; i++)
        {
            if (!cacheArray[i].inUse)
            {
                FennoDex.Cache.CacheObject cacheObj = cacheArray[i];
                // The effect is detached from the hero so it can play in world space until
                // removeEffect takes it back.
                cacheObj.obj.transform.parent = null;
                cacheObj.obj.SetActive(true);
                cacheObj.inUse = true;
                ret = cacheObj.obj;
                break;
            }
        }
        return ret;
    }
    public override void removeEffect(string asset, GameObject obj)
    {
        FennoDex.Cache.CacheObject[] cacheArray = cacheNormalAttackEffect[asset];
        for (int i = 0; i < 2; i++)
        {
            if (cacheArray[i].obj == obj)
            {
                FennoDex.Cache.CacheObject cacheObj = cacheArray[i];
                cacheObj.inUse = false;
                // Each Cacheable component is reset before going back to the pool, so the next use
                // starts from a clean state.
                for (int j = 0; j < cacheObj.controllers.Length; j++)
                {
                    cacheObj.controllers[j].reset();
                }
                cacheObj.obj.transform.parent = cacheAnchor;
                cacheObj.obj.SetActive(false);
                return;
            }
        }
    }
    protected void OnDestroy()
    {
        foreach (FennoDex.Cache.CacheObject[] cacheArray in cacheNormalAttackEffect.Values)
        {
            for (int ii = 0; ii < cacheArray.Length; ii++)
            {
                // The pooled effects can be out in the scene, not under the hero, so they are
                // destroyed explicitly.
                Destroy(cacheArray[ii].obj);
            }
        }
        cacheNormalAttackEffect.Clear();
        base.OnDestroy();
    }
}
public class HeroBubbleController : MonoBehaviour
{
    public string text
    {
        get;
        set;
    }
    public TextMesh mesh;
    void Start()
    {
        mesh.text = this.text;
    }
}
/// <summary>
/// Squash-and-stretch over duration seconds in four equal quarters: widen, return, narrow, return,
/// then snap back to scale 1.
/// </summary>
public class PingPongScaleController : MonoBehaviour
{
    private float scaleFactor=0.1f;
    private float duration=0.6f;
    private int phrase = 1;
    private float timer;
    private bool running;
    /// <summary>
    /// Calling start while running does nothing. phrase goes back to 1 when the animation finishes,
    /// so a later call plays it from the start.
    /// </summary>
    public void start()
    {
        if(running){
            return;
        }
        running=true;
    }
    void Update()
    {
        if(running){
            if(phrase==1){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                // With scaleFactor 0.1, at the end of this quarter the scale is (1.1, 0.9).
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1+scaleFactor*factor,1-scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=2;
                    timer=0;
                }
            }else if(phrase==2){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1+scaleFactor-scaleFactor*factor,1-scaleFactor+scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=3;
                    timer=0;
                }
            }else if(phrase==3){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1-scaleFactor*factor,1+scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=4;
                    timer=0;
                }
            }else if(phrase==4){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1-scaleFactor+scaleFactor*factor,1+scaleFactor-scaleFactor*factor,1);
                if(timer>=duration/4){
                    base.gameObject.GetComponent<tk2dSprite>().scale=Vector3.one;
                    running=false;
                    phrase=1;
                    timer=0;
                }
            }
        }
    }
}
