using System;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;

/// <summary>
/// Class for ui buildingup item controller.
/// </summary>
public class UIBuildingUPItemController : UIController
{
    /// <summary>
    /// The sp.
    /// </summary>
    public UISprite sp;
    /// <summary>
    /// The label.
    /// </summary>
    public UILabel label;
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIBuildingUPItemController"/> full need.
    /// </summary>
    /// <value><c>true</c> if full need; otherwise, <c>false</c>.</value>
    public bool fullNeed
    {
        set;
        get;
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="num">Number.</param>
    public void setData(string name ,int num)
    {
        IProp spec = FennoDexApplication.getSpecItem<IProp>(name);
        sp.spriteName = spec.Icon;
        int CarryNum = 0;
        // A missing "PropList" entry leaves propList null and the loop throws; a prop the player
        // lacks counts as zero owned.
        List<DProp> propList = (FennoDexApplication.Instance.Variables["PropList"]) as List<DProp>;
        
        bool hasProp = false;
        foreach (DProp carry in propList)
        {
            if (carry.RefId.Equals(name)){
                CarryNum = carry.PropNum;
                hasProp = true;
                break;
            }
        }

        // The label's current text is used as the format template, so this must run only once per
        // label; a second call would format already-filled text.
        string tem = this.label.text;
        string color = string.Empty;
        // Red when the player owns fewer than needed, green otherwise; fullNeed drives the upgrade
        // button check.
        if (CarryNum < num)
        {
            color = "FF3030";
            fullNeed = false;
        }else
        {
            color = "32CD32";
            fullNeed = true;
        }
        label.text = JsonUtil.getString(null,tem,color,CarryNum,num.ToString());
    }
}
