/*
 * Shows the king rules by joining the strings "ui.King.rule1" to "ui.King.rule6" from the "string"
 * config, each followed by a newline, into one label.
 */
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class UIKingRuleController : UIController
{
    public UILabel content;
	// Use this for initialization
	void Start () {
	
	}
    public override void init(object param)
    {
        LitJson.JsonData strObj = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        string str = string.Empty;
        for (int i = 1; i <= 6; i++)
        {
            str += JsonUtil.getString(strObj, "ui.King.rule" + i) + "\n";
        }
        content.text = str;
    }
}
