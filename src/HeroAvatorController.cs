/*
 * Builds a fixed pool of normal-attack effect objects when the avatar initializes, then lends them
 * out and takes them back. init fills cacheNormalAttackEffect with one two-slot CacheObject array
 * per asset: emit-phy, emit-1 to emit-5, emit-rec, beat-phy, beat-1 to beat-5, beat-rec and ball-1
 * to ball-5, which makes 19 keys and 38 copies. loadCacheEffect marks the first free slot in use,
 * detaches it and activates it. removeEffect finds the slot by object reference, resets its
 * Cacheable components and parks it again under cacheAnchor. OnDestroy destroys every pooled copy,
 * wherever it sits, before the base cleanup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

/// <summary>
/// Hero avatar that keeps two pre-built instances of each normal-attack effect, so effects are
/// reused and not instantiated during combat.
/// </summary>
public class HeroAvatorController : RoleAvatorController
{
    /// <summary>
    /// Idle copies sit under this transform; loadCacheEffect detaches a copy from it and
    /// removeEffect returns the copy here.
    /// </summary>
    public Transform cacheAnchor;
    /// <summary>
    /// Maps an asset name to its slots; the loops in loadCacheEffect and removeEffect assume
    /// exactly two slots per array.
    /// </summary>
    private Dictionary<string, FennoDex.Cache.CacheObject[]> cacheNormalAttackEffect = new Dictionary<string, FennoDex.Cache.CacheObject[]>();
    public override bool init()
    {
        // When the base initialization fails, no pools are built and false is passed on to the
        // caller.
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
        // Two copies per asset means at most two of the same effect can be out at once; a third
        // request gets null.
        for (int i = 0; i < 2; i++)
        {
            GameObject singleCache = GameObject.Instantiate(loadObj) as GameObject;
            // Instantiate gives the clone a name with "(Clone)" added, so the name is set back to
            // the bare asset name to match the dictionary key.
            singleCache.name = "emit-phy";
            singleCache.transform.parent = cacheAnchor;
            // The copy is deactivated so it stays hidden and its scripts stay idle until
            // loadCacheEffect activates it.
            singleCache.SetActive(false);
            FennoDex.Cache.CacheObject cacheObj = new FennoDex.Cache.CacheObject();
            cacheObj.obj = singleCache;
            cacheObj.inUse = false;
            // GetComponents collects only the Cacheable components on the root object, not on its
            // children; removeEffect resets exactly these.
            cacheObj.controllers = singleCache.GetComponents<FennoDex.Cache.Cacheable>();
            cacheArray[i] = cacheObj;
        }
        // ii runs from 1 to 5, giving the keys emit-1 through emit-5.
        for (int ii = 1; ii <= 5; ii++)
        {
            string assetName = "emit-" + ii.ToString();
            loadObj = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Global", assetName);
            // Each asset needs a fresh array; reusing the previous one would make two keys share
            // the same slots.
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

        // The beat pools follow the same steps as the emit pools: the phy variant, then numbers 1
        // to 5, then rec.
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
        // ball has only the numbered variants, so a call such as loadCacheEffect("ball-phy") finds
        // no key and throws.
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
        // True is reached only after all 19 pools have been filled.
        return true;
    }
    public override GameObject loadCacheEffect(string asset)
    {
        // An unknown asset name throws KeyNotFoundException. When both copies are in use, the
        // result is null and callers must handle it.
        FennoDex.Cache.CacheObject[] cacheArray = cacheNormalAttackEffect[asset];
        GameObject ret=null;
        // Slots are scanned in order, so slot 0 is preferred; for example, with slot 0 in use and
        // slot 1 free, slot 1 is activated and returned.
        for (int i = 0; i < 2; i++)
        {
            if (!cacheArray[i].inUse)
            {
                FennoDex.Cache.CacheObject cacheObj = cacheArray[i];
                // The effect is detached from the hero so it can play in world space until
                // removeEffect takes it back.
                cacheObj.obj.transform.parent = null;
                cacheObj.obj.SetActive(true);
                // The in-use mark keeps later calls from handing out this copy until removeEffect
                // clears it.
                cacheObj.inUse = true;
                ret = cacheObj.obj;
                // The loop stops at the first free slot, so each call hands out at most one copy.
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Matches the slot by object reference within the named pool. An object not found there is
    /// left as it is, and an unknown asset name throws as in loadCacheEffect.
    /// </summary>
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
                // Re-parenting under cacheAnchor and deactivating puts the copy back in the same
                // state init left it in.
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
        // After clearing, any later loadCacheEffect or removeEffect call finds no key and throws,
        // so it never reaches a destroyed object.
        cacheNormalAttackEffect.Clear();
        // The base cleanup runs last, after the pooled effects are gone.
        base.OnDestroy();
    }
}
