/*
 * Renders one quality band of the preview. The title is a localized string keyed by
 * "ui.preview.quality." plus the quality number. Below it, the band adds one cell per list entry
 * under grid, each cell named by its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;
using LitJson;

public class UIPubHeroSummonPreviewItemBarController : UIItemController
{
    public Transform grid;
    public GameObject itemPrefab;
    public List<IHero> tempHeroList = new List<IHero>();
    public UILabel text;
    //viewCamera
    public Transform viewCamera { get; set; }

    /// <summary>
    /// param is the dictionary built by the preview controller, with tempHeroList, quality (a boxed
    /// int) and clickType; viewCamera must already be set.
    /// </summary>
    public override void InitItem(System.Object param)
    {
        Dictionary<string, System.Object> HeroPreviewItemBarData = param as Dictionary<string, System.Object>;
        tempHeroList = HeroPreviewItemBarData["tempHeroList"] as List<IHero>;
        int quality = (int)HeroPreviewItemBarData["quality"];
        string clickType = HeroPreviewItemBarData["clickType"] as String;
        JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.text.text = JsonUtil.getString(stringData, "ui.preview.quality." + quality.ToString(), new System.Object[0]);
        for (int i = 0; i < tempHeroList.Count; i++)
        {
            GameObject item = Instantiate(this.itemPrefab) as GameObject;
            LuaUtil.initGameObject(item, this.grid, i.ToString());
            UIPubHeroSummonPreviewItemController itemCtrl = item.GetComponent<UIPubHeroSummonPreviewItemController>();
            IHero iHero = tempHeroList[i];
            // Null entries are the padding cells: setData still runs with null, then NullWidget is
            // shown and the frame and model anchor are hidden. Each cell prefab needs children
            // named NullWidget, pinzhikuang and anchor.
            if (iHero != null)
            {
                itemCtrl.setData(iHero, this.viewCamera, clickType);
                item.transform.FindChild("NullWidget").gameObject.SetActive(false);
                item.transform.FindChild("pinzhikuang").gameObject.SetActive(true);
                item.transform.FindChild("anchor").gameObject.SetActive(true);
            }
            else
            {
                itemCtrl.setData(iHero, this.viewCamera, clickType);
                item.transform.FindChild("NullWidget").gameObject.SetActive(true);
                item.transform.FindChild("pinzhikuang").gameObject.SetActive(false);
                item.transform.FindChild("anchor").gameObject.SetActive(false);
            }
        }
        
    }
   
}
