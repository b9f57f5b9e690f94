/*
 * Equipment icon that also sets an optional quality frame after the base drawing.
 */
using FennoDex.Util;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;

public class UIEquipIconForDetailController : UIEquipIconController {
	
	//品质
	public UISprite qualityFrame;
	
	
	/// <summary>
	/// qualityFrame gets the same "pinzhik" name the base gives equipQuality.
	/// </summary>
	public override void setInfo(DEquip equipData, IEquip equipSpec) {
		base.setInfo(equipData, equipSpec);
		
		if(qualityFrame != null)
		{
			qualityFrame.spriteName = "pinzhik" + equipData.Quality;
		}
	}
}
