/*
 * Fills a prop icon cell: setInfo stores the DProp, sets the icon sprite from the spec and clears
 * the name label, while Start only adds the base controller's background.
 */
using UnityEngine;
using LitJson;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UIPropIconController : UIController
{
    public UISprite propIcon;

    public UILabel propName;

    public DProp propData
    {
        get;
        set;
    }

    // Use this for initialization
    void Start()
    {
        initBackground();
    }

    //设置道具的信息
    public void setInfo(DProp propData, IProp propSpec)
    {
        this.propData = propData;
        int propType = propSpec.Type;
        List<DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;

        // The name label is always left empty here.
        propName.text = string.Empty;
        propIcon.spriteName = propSpec.Icon;
    }
}
