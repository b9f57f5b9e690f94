/*
 * Lists the skills a kingdom has but has not selected. init reads the DKingdom from the shared
 * Variables, creates one skillItem for each id in SkillAllList that is absent from SkillList, and
 * lays the items out in the grid. Each item gets this controller as its choiceCtrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;

public class UIKingSkillChoiceController : UIController
{
    public GameObject skillItem;
    public Transform gridTrans;
    public GameObject obj { get; set; }
    public UIKingSkillIconController iconCtrl { get; set; }
    void Start()
    {
        // transData is cast to both types, and whichever type does not match leaves its property
        // null.
        obj = transData as GameObject;
        iconCtrl = transData as UIKingSkillIconController;
    }
    public override void init(object param)
    {
        DKingdom data = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        List<string> allSkillList = data.SkillAllList;
        if (allSkillList != null)
        {
            for (int i = 0; i < data.SkillAllList.Count; i++)
            {
                if (!data.SkillList.Contains(data.SkillAllList[i]))
                {
                    GameObject go = Instantiate(skillItem) as GameObject;
                    FennoDex.Util.LuaUtil.initGameObject(go, gridTrans, "skillItem");
                    UIKingSkillItemController ctrl = go.GetComponent<UIKingSkillItemController>();

                    ISkill specSkill = FennoDexApplication.getSpecItem<ISkill>(data.SkillAllList[i]);
                    ctrl.choiceCtrl = this;
                    ctrl.setInfo(specSkill);
                }
            }

            // Reposition runs once, after all items are added, so the grid lays them out together.
            UIGrid grid = gridTrans.GetComponent<UIGrid>();
            grid.Reposition();
        }
    }
}
