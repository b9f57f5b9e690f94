/*
 * Builds the summon preview. Hero ids are sorted by quality into four lists, and each list is
 * padded with nulls to whole rows of five. Each list goes to a bar instantiated under its own
 * anchor. The anchors are stacked downward, each placed below the previous one by the row count of
 * the list above it. The sorted lists are cached in the application's Variables, so later inits
 * reuse them.
 */
using FennoDex.Application;
using FennoDex.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;

public class UIPubHeroSummonPreviewController : UIController
{
    public Transform anchor;
    public UILabel odds;
    public UnityEngine.Object itemPrefab;
	public Transform viewCamera;
    public GameObject hengTiaoObj;
    private String clickType;
    public List<string> heroList { get; set; }
    private List<IHero> orgList = new List<IHero>();
    private List<IHero> purList = new List<IHero>();
    private List<IHero> blueList = new List<IHero>();
    private List<IHero> greenList = new List<IHero>();
    public Transform anchor1;
    public Transform anchor2;
    public Transform anchor3;
    private void Start()
    {
        this.initBackground();
    }

    public override void init(object param)
    {
        // param must be a dictionary with "previewList" (hero ref ids) and "uiRootName", which is
        // passed on to every bar as clickType.
        Dictionary<string,System.Object> heroPreviewListData = param as Dictionary<string, System.Object>;
        heroList = heroPreviewListData["previewList"] as List<string>;
        clickType = heroPreviewListData["uiRootName"] as String;

        System.Object obOrg;
        System.Object obPur;
        System.Object obBlue;
        System.Object obGreen;
        // The cached lists are used only when all four keys exist; in that case the previewList
        // passed in is not used to rebuild them.
        if (FennoDexApplication.Instance.Variables.TryGetValue("HeroSpecOrgList" , out obOrg) && FennoDexApplication.Instance.Variables.TryGetValue("HeroSpecPurList", out obPur)
            && FennoDexApplication.Instance.Variables.TryGetValue("HeroSpecBlueList", out obBlue) && FennoDexApplication.Instance.Variables.TryGetValue("HeroSpecGreenList", out obGreen))
        {
            orgList = obOrg as List<IHero>;
            purList = obPur as List<IHero>;
            blueList = obBlue as List<IHero>;
            greenList = obGreen as List<IHero>;

        }
        else {
            // Quality 4 goes to orgList down to quality 1 in greenList; a hero with any other
            // quality is left out of every list.
            foreach (string heroRefId in heroList)
            {
                IHero iHero = FennoDexApplication.getSpecItem<IHero>(heroRefId);
                if (iHero.Quality == 4) {
                    orgList.Add(iHero);
                }
                else if (iHero.Quality == 3)
                {
                    purList.Add(iHero);
                }
                else if (iHero.Quality == 2)
                {
                    blueList.Add(iHero);
                }
                else if (iHero.Quality == 1)
                {
                    greenList.Add(iHero);
                }
            }

            // Pads to a multiple of five so bars show full rows, e.g. 7 heroes get 3 nulls to make
            // 10; the nulls later render as empty cells.
            int num = 5 - orgList.Count % 5;
            for (int i = 0; i < num;i++ )
            {
                orgList.Add(null);
            }
            num = 5 - purList.Count % 5;
            for (int i = 0; i < num; i++)
            {
                purList.Add(null);
            }
            num = 5 - blueList.Count % 5;
            for (int i = 0; i < num; i++)
            {
                blueList.Add(null);
            }
            num = 5 - greenList.Count % 5;
            for (int i = 0; i < num; i++)
            {
                greenList.Add(null);
            }
            // Storing the padded lists lets later previews skip the sorting and padding.
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroSpecOrgList", orgList);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroSpecPurList", purList);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroSpecBlueList", blueList);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroSpecGreenList", greenList);
        }
        // Order matters: each anchor's position is computed from the previous anchor, so anchor1
        // must be placed before anchor2 and anchor2 before anchor3.
        for (int i = 0; i < 4; i++)
        {
            Dictionary<string,System.Object> HeroPreviewItemBarData =new Dictionary<string,System.Object>();
            GameObject item = Instantiate(this.hengTiaoObj) as GameObject;
            
            if (i == 1)
            {
                int num = 0;
                // Rows are Count/5 rounded up; the padded lists divide exactly, e.g. 10 entries
                // give 2 rows.
                if (orgList.Count%5==0)
                {
                    num = (orgList.Count / 5);
                }
                else
                {
                    num = (orgList.Count / 5)+1;
                }
                // Each row is 200 units tall and each bar adds a 40-unit gap, so 2 rows put
                // anchor1 440 units below anchor; x and z are copied from the anchor above.
                anchor1.localPosition = new Vector3(anchor.localPosition.x, anchor.localPosition.y - 200 * num - 40, anchor.localPosition.z);
                LuaUtil.initGameObject(item, this.anchor1, i.ToString());
                
                HeroPreviewItemBarData.Add("tempHeroList", purList);
                HeroPreviewItemBarData.Add("quality", 3);
                
            }
            else if (i == 2)
            {
                int num = 0;
                if (purList.Count % 5 == 0)
                {
                    num = (purList.Count / 5);
                }
                else
                {
                    num = (purList.Count / 5) + 1;
                }
                anchor2.localPosition = new Vector3(anchor1.localPosition.x, anchor1.localPosition.y - 200 * num - 40, anchor1.localPosition.z);
                LuaUtil.initGameObject(item, this.anchor2, i.ToString());
                
                HeroPreviewItemBarData.Add("tempHeroList", blueList);
                HeroPreviewItemBarData.Add("quality", 2);               
            }
            else if (i == 3)
            {
                int num = 0;
                if (blueList.Count % 5 == 0)
                {
                    num = (blueList.Count / 5);
                }
                else
                {
                    num = (blueList.Count / 5) + 1;
                }
                anchor3.localPosition = new Vector3(anchor2.localPosition.x, anchor2.localPosition.y - 200 * num - 40, anchor2.localPosition.z);
                LuaUtil.initGameObject(item, this.anchor3, i.ToString());
                HeroPreviewItemBarData.Add("tempHeroList", greenList);
                HeroPreviewItemBarData.Add("quality", 1);
               
            }
            else
            {
                // Index 0 takes the quality-4 list on the base anchor, whose position is never
                // changed here.
                LuaUtil.initGameObject(item, this.anchor, i.ToString());
                HeroPreviewItemBarData.Add("tempHeroList", orgList);
                HeroPreviewItemBarData.Add("quality", 4);
                
            }
            UIPubHeroSummonPreviewItemBarController itemBarCtrl = item.GetComponent<UIPubHeroSummonPreviewItemBarController>();
            // viewCamera is set before InitItem because the bar hands it to every cell it creates.
            itemBarCtrl.viewCamera = viewCamera;
            HeroPreviewItemBarData.Add("clickType", this.clickType);
            itemBarCtrl.InitItem(HeroPreviewItemBarData);
        }
        
    }
}
