/*
 * Lays out the skill buttons for one job's heroes in battle and tracks the shared skill point
 * pool. init reads the job index from the object name, creates one skill item per hero in
 * ctrlRoot.teamTable[jobType], and in bubble battles sizes the progress bar at three points per
 * hero. setSkillPoint updates the digits and the bar, switches each item's halo on or off, and
 * then calls updateSkillItem. updateSkillItem packs the buttons left to right again after their
 * sizes or scales change. Items call back into this controller through their skillCtrl property.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;


public class UIBattleSkillController : UIController
{
    public UnityEngine.Object skillItem;

    public float width
    {
        set;
        get;
    }

    public Transform skillAnchor;

    public Transform skillAnchorPvp;

    public GameObject skillPoint;

    public GameObject progressBar;

    public GameObject progressBG;

    public UINumerController curSkillNum1;
    public UINumerController curSkillNum2;

    public UINumerController maxSkillNum1;
    public UINumerController maxSkillNum2;


    public int curSKillPt
    {
        set;
        get;
    }

    private int jobType;
    private int maxSkillPt;



    protected UIBattleController uiRoot
    {
        set;
        get;
    }

    public BattleController ctrlRoot
    {
        set;
        get;
    }

    protected List<Transform> skillItemList
    {
        set;
        get;
    }

    protected List<HeroController> battleHeroList
    {
        set;
        get;
    }

    public override void init(object param)
    {
        uiRoot = param as UIBattleController;

        GameObject root = FennoDex.Application.FennoDexApplication.Instance.Variables["BattleRoot"] as UnityEngine.GameObject;
        ctrlRoot = root.GetComponent<BattleController>();

        String name = this.gameObject.name;
        String[] parts = name.Split('-');
        // A name such as "Skill-2" gives jobType 2; the name needs a '-' followed by an integer,
        // or Split or Parse fails.
        jobType = int.Parse(parts[1]);

        if (ctrlRoot is BattleWithSkillBubbleController)
        {

            skillPoint.SetActive(true);
            // The panel is moved 35 units up from its current position, so each call adds another
            // 35.
            transform.localPosition += new Vector3(0, 35, 0);
        }

        Transform tmpSkillAnchor = null;
        // In the PVP arena the skill point display is hidden even in a bubble battle, and the
        // buttons go under the separate PVP anchor.
        if (ctrlRoot.battleType == BattleType.BT_PVP_ARENA)
        {
            skillPoint.SetActive(false);
            tmpSkillAnchor = skillAnchorPvp;
        }
        else
        {
            tmpSkillAnchor = skillAnchor;
        }

        skillItemList = new List<Transform>();
        battleHeroList = new List<HeroController>();

        if (ctrlRoot.teamTable[jobType].Count > 0)
        {
            for (int i = 0; i < ctrlRoot.teamTable[jobType].Count; i++)
            {

                GameObject item = UnityEngine.Object.Instantiate(skillItem) as GameObject;
                FennoDex.Util.LuaUtil.initGameObject(item, tmpSkillAnchor, (i + 1).ToString());

                UISprite sp = item.GetComponent<UISprite>();

                // isClickSkill is true only in the PVP arena, and there the collider is switched
                // off so the buttons take no taps.
                if (isClickSkill())
                {
                    item.GetComponent<BoxCollider>().enabled = false;
                }

                // 设置技能位置
                item.transform.localPosition = new Vector3(sp.localSize.x * (i - 1), 0, 0);

                // Set before init, so later calls from the item, such as disableItem and
                // setSkillItem, can reach this controller.
                item.GetComponent<UIBattleSkillItemController>().skillCtrl = this;

                item.GetComponent<UIBattleSkillItemController>().init(ctrlRoot.teamTable[jobType][i]);


                skillItemList.Add(item.transform);

                // battleHeroList runs parallel to skillItemList, with the same index for the same
                // hero.
                battleHeroList.Add((HeroController)ctrlRoot.teamTable[jobType][i]);

                // On the last hero, width becomes the sprite width times the hero count: three
                // heroes with 100-wide sprites give 300.
                if (i == ctrlRoot.teamTable[jobType].Count - 1)
                {
                    width = sp.localSize.x * (i + 1);
                }
            }

            if (ctrlRoot is BattleWithSkillBubbleController)
            {
                // Example: 4 heroes give 12 points, so both bar sprites become 372 by 16.
                maxSkillPt = ctrlRoot.teamTable[jobType].Count * 3;

                UISprite tmpSp1 = progressBar.transform.FindChild("Background").gameObject.GetComponent<UISprite>();
                tmpSp1.aspectRatio = maxSkillPt;
                tmpSp1.SetDimensions(maxSkillPt * 31, 16);

                UISprite tmpSp2 = progressBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>();
                tmpSp2.aspectRatio = maxSkillPt;
                tmpSp2.SetDimensions(maxSkillPt * 31, 16);

                progressBar.GetComponent<UISlider>().value = 1;

                UISprite pro_bg = progressBG.GetComponent<UISprite>();

                // The two digit displays show ones and tens: 12 shows as 1 and 2, and values of
                // 100 or more lose their hundreds digit.
                maxSkillNum1.setNumber(maxSkillPt % 10);
                maxSkillNum2.setNumber(maxSkillPt / 10);
            }
        }
        else
        {
            // A job with no heroes hides the whole panel and reports a width of 0.
            gameObject.SetActive(false);
            width = 0;
        }
    }

    public void updateSkillItem()
    {
        // Each button after the first goes right after the previous one, offset by that button's
        // sprite width times its x scale. Example: a 100-wide button at scale 0.85 puts the next
        // one 85 further right. The list must not be empty.
        skillItemList[0].localPosition = Vector3.zero;
        for (int i = 0; i < skillItemList.Count; i++)
        {
            if (i > 0)
            {
                Transform tf = skillItemList[i];
                // 计算每个技能按钮的坐标,否则会散开;

                UISprite sp = skillItemList[i - 1].gameObject.GetComponent<UISprite>();

                Vector3 vec = skillItemList[i - 1].localPosition;
                tf.localPosition = new Vector3(vec.x + sp.localSize.x * skillItemList[i - 1].localScale.x, 0, 0);
            }
        }
    }

    // 设置技能点
    public void setSkillPoint(int num)
    {
        curSKillPt = num;

        curSkillNum1.setNumber(num % 10);
        curSkillNum2.setNumber(num / 10);

        // The bar shows the share of the pool: 6 of 12 points gives 0.5.
        progressBar.GetComponent<UISlider>().value = 1.0f * num / maxSkillPt;

        for (int i = 0; i < skillItemList.Count; i++)
        {
            UIBattleSkillItemController item = skillItemList[i].gameObject.GetComponent<UIBattleSkillItemController>();

            // The halo is shown only when points remain, the item is not cooling down, the hero's
            // curBattle[2] is above 0, and the hero's state is not "DIE"; otherwise it is removed.
            if (curSKillPt > 0 &&
                !item.isCD &&
                item.heroCtrl.curBattle[2] > 0 &&
                !item.heroCtrl.getCurStateName().Equals("DIE")
               )
            {
                item.showHalo();
            }
            else
            {
                item.removeHalo();
            }

        }


        // The row is packed again after the halo changes.
        updateSkillItem();
    }

    private bool isClickSkill()
    {
        if (ctrlRoot.battleType == BattleType.BT_PVP_ARENA)
        {
            return true;
        }
        return false;
    }
}
