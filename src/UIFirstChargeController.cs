/*
 * Lists the first-charge rewards. init reads the spec entry with id "1" and creates one award icon
 * under gridTrans for each entry in its AwardList, skipping null, empty and "null" strings. Each
 * icon receives its award string as the item name.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;

public class UIFirstChargeController : UIController {

    public Object awardItem;
    public Transform gridTrans;

    void Start()
    {
        initBackground();
    }
	
	public override void init (object param)
	{
		IFirstCharge firstChargeInfo = FennoDexApplication.getSpecItem<IFirstCharge>("1");
		foreach(string award in firstChargeInfo.AwardList) {
			if(award == null || award == "null" || award == string.Empty) {
				continue;
			}else {
				createItem(award);
			}
		}
	}
	
	private void createItem(string itemId)
	{
        GameObject itemGameObj = Instantiate(awardItem) as GameObject;
        LuaUtil.initGameObject(itemGameObj, gridTrans, null);
        UIItemController ctrl = itemGameObj.GetComponent<UIItemController>();
		Dictionary<string,object> dic = new Dictionary<string,object>();
		dic.Add("itemName",itemId);
        ctrl.InitItem(dic);
	}
}
