/*
 * Fills one drop-source row from a level spec: setDropInfo looks up the ILevel by name, takes its
 * display name from the "string" config under "ui.level.name.<Id>", and shows the boss count, the
 * Ap cost and an element icon.
 */
using UnityEngine;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Util;
using FennoDex.Application;
public class UIDropDetailsItemController :UIController  {

	public UILabel levelContent;
	public UILabel monsterNum;
	public UILabel powerCost;
	public UISprite levelAttribute;

	public void setDropInfo(string levelName)
	{
		ILevel levelSpec = FennoDexApplication.getSpecItem<ILevel>(levelName);
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		this.levelContent.text = JsonUtil.getString(stringConfig,"ui.level.name."+levelSpec.Id);
		// The monster count is the length of BossList, not a stored number.
		this.monsterNum.text = levelSpec.BossList.Length.ToString();
		this.powerCost.text =  levelSpec.Ap.ToString();

		this.levelAttribute.spriteName = "ui-icon-buff-" + levelSpec.Elemnent.ToString();
	}

}
