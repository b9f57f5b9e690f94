/*
 * Builds a kingdom character avatar on top of UIRoleController. The data comes either as a
 * DKingdom through setData or as an IKingdom spec through setSpec. onReload loads a cached
 * "KINGMan" model, keeps one equipment per type, merges face and equipment element ids into one
 * list and passes it to RoleAvatorController. onUnload returns the model to the cache. The static
 * generateKingHeadTexture overloads spawn a temporary "UIKingdomRoot" and render a head texture
 * from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Cache;
using FennoDex.Util;
using Debug = UnityEngine.Debug;
using FennoDex.Application;
using FennoDex.Resource;


public class UIKingdomController : UIRoleController
{
    public DKingdom data
    {
        get;
        set;
    }
    //声明英雄的实体Spec
    public IKingdom kingSpec
    {
        get;
        set;
    }

    /// <summary>
    /// 以DTO实体为标准设置Avator
    /// </summary>
    public void setData(DKingdom data)
    {
        // A DTO is accepted only when none is stored yet or its Mark is strictly higher: with a
        // stored Mark of 5, an incoming 5 is ignored and a 6 replaces it.
        if (this.data == null)
        {
            this.data = data;
        }
        else
        {
            if (this.data.Mark >= data.Mark)
            {
                return;
            }
        }

        this.data = data;
        // The spec is derived only when none is set, so a spec from setSpec or an earlier setData
        // is kept. KingdomImage 2 gives the id "kingdom-2".
        if (kingSpec == null)
        {
            string id = "kingdom-" + this.data.KingdomImage.ToString();
            kingSpec = FennoDexApplication.getSpecItem<IKingdom>(id);
        }
    }

    /// <summary>
    /// Replaces the spec unconditionally. onReload uses it for element suffixes and, when there is
    /// no DTO, for the default equipment.
    /// </summary>
    public void setSpec(IKingdom spec)
    {
        kingSpec = spec;
    }

    /// <summary>
    /// 加载avator
    /// </summary>
    public void resetAvator()
    {
        // Unloading first clears avator, which onReload requires before it builds a new model.
        onUnload();
        onReload();
    }

    protected override void onReload()
    {
        // Nothing is built while an avatar exists or no spec is set, yet Loaded below still
        // becomes true.
        if (avator == null && kingSpec != null)
        {
            avator = CacheManager.loadGameObject("Global", "KINGMan");
            avatorCtrl = avator.GetComponent<RoleAvatorController>();
            avatorCtrl.baseAnimation = baseAnimation;
            avatorCtrl.rate = rate;
            LuaUtil.initGameObject(avator, transform, "KINGMan");
            avatorCtrl.exchangeLayer(avator, gameObject.layer);
            Dictionary<string, string> allElementDic = new Dictionary<string, string>();
            Dictionary<int, string> equipElementDic = new Dictionary<int, string>();
            
            //设置装备
            if (data != null)
            {
                // With a DTO, the worn equipment comes from data.EquipList, and equipment whose
                // spec cannot be found is skipped.
                foreach (DEquip equip in data.EquipList)
                {
                    IEquip eSpec = FennoDexApplication.getSpecItem<IEquip>(equip.RefId);
                    if (eSpec != null)
                    {
                        LuaUtil.setValueWithKeyToDictionary(equipElementDic, eSpec.Type, equip.RefId);
                    }
                }
            }
            else
            {
                // Without a DTO the spec's default equipment is used, and only the first equipment
                // of each type is kept.
                foreach (string equip in kingSpec.Equip)
                {
                    IEquip eSpec = FennoDexApplication.getSpecItem<IEquip>(equip);
                    if (eSpec != null)
                    {
                        if (!equipElementDic.ContainsKey(eSpec.Type))
                        {
                            equipElementDic.Add(eSpec.Type, equip);
                        }
                    }
                }
            }
            //设置face
            foreach (string element in kingSpec.Face)
            {
                string elementSpec = string.Empty;
                if (!element.Equals(string.Empty)&&!element.Equals("null") )
                {
                    string[] elementArr = element.Split('-');
                    //加入默认的配件
                    if (kingSpec.Id.Equals("kingdom-1"))
                    {
                         elementSpec = elementArr[0] + "-" + elementArr[1] + "-1";
                    }
                    else if (kingSpec.Id.Equals("kingdom-2"))
                    {
                         elementSpec = elementArr[0] + "-" + elementArr[1] + "-2";
                    }
                    LuaUtil.setValueWithStringKeyToDictionary(allElementDic, elementArr[0], elementSpec);
                }
                
            }

            // Equipment elements follow the same suffix rule and go into the same dictionary,
            // keyed by their first segment, after the face entries.
            foreach (int type in equipElementDic.Keys)
            {
                string id = equipElementDic[type];
                IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(id);

                foreach (string element in equipSpec.ElementId)
                {
                    if (!element.Equals(string.Empty)&&!element.Equals("null"))
                    {
                        string[] elementArr = element.Split('-');
                        string elementSpec = string.Empty;
                        if (kingSpec.Id.Equals("kingdom-1"))
                        {
                            elementSpec = elementArr[0] + "-" + elementArr[1] + "-1";
                        }
                        else if (kingSpec.Id.Equals("kingdom-2"))
                        {
                            elementSpec = elementArr[0] + "-" + elementArr[1] + "-2";
                        }
                        LuaUtil.setValueWithStringKeyToDictionary(allElementDic, elementArr[0], elementSpec);
                    }
                }
            }

            avatorCtrl.updateRoleAvator(new List<string>(allElementDic.Values));

            avatorCtrl.getComponent("A-MO-1").SetActive(false);
            animationObj = avatorCtrl.getAnimationObject();
            if(isRight)
            {
                avatorCtrl.turnRightImpl();
            }
            else
            {
                avatorCtrl.turnLeftImpl();
            }                                    
        }
        Loaded = true;
        // For head textures the model is halved in x and y, and hasGenerated is set.
        if (needHeadTex)
        {
            if (avatorCtrl != null)
                avatorCtrl.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            hasGenerated = true;
        }
    }

    protected override void onUnload()
    {
        // Only a loaded avatar with a spec goes back to the cache, under the same
        // "Global"/"KINGMan" key used to load it. Clearing the references lets the next onReload
        // build again.
        if (avator != null && kingSpec != null)
        {
            CacheManager.unloadGameObject("Global", "KINGMan", avator);
            avator = null;
            avatorCtrl = null;
            animationObj = null;
            Loaded = false;
        }
    }

    /// <summary>
    /// 得到指定roleData的Avator的RenderTexture（头像专用）
    /// </summary>
    public static RenderTexture generateKingHeadTexture(DKingdom roleData, bool isRight, int cameraSize)
    {
        if (roleData == null)
        {
            return null;
        }

        UnityEngine.Object kingObj = ResourceManager.Instance.loadFromBundle("Global", "UIKingdomRoot");
        GameObject go = Instantiate(kingObj) as GameObject;
        LuaUtil.initGameObject(go, GameObject.Find("Cache").transform, null);
        // The shared index grows by one per call, so successive roots sit 150 units apart on x:
        // index 0 adds 0, and the next call adds 150.
        go.transform.localPosition += new Vector3(index++ * 150f, 0, 0);
        UIKingdomController ctrl = go.GetComponent<UIKingdomController>();
        // setData resolves the spec from KingdomImage before the head texture is rendered.
        ctrl.setData(roleData);
        if (isRight)
        {
            ctrl.turnRight();
        }
        else
        {
            ctrl.turnLeft();
        }
        return ctrl.generateHeadTexture(cameraSize);
    }
    /// <summary>
    /// 得到指定spec的Avator的RenderTexture（头像专用）
    /// </summary>
    public static RenderTexture generateKingHeadTexture(IKingdom roleData, bool isRight, int cameraSize)
    {
        if (roleData == null)
        {
            return null;
        }
        UnityEngine.Object kingObj = ResourceManager.Instance.loadFromBundle("Global", "UIKingdomRoot");
        GameObject go = Instantiate(kingObj) as GameObject;
        LuaUtil.initGameObject(go, GameObject.Find("Cache").transform, null);
        go.transform.localPosition += new Vector3(index++ * 150f, 0, 0);
        UIKingdomController ctrl = go.GetComponent<UIKingdomController>();
        // With only a spec there is no DTO, so onReload uses the spec's default equipment.
        ctrl.setSpec(roleData);
        if (isRight)
        {
            ctrl.turnRight();
        }
        else
        {
            ctrl.turnLeft();
        }
        return ctrl.generateHeadTexture(cameraSize);
    }
}
