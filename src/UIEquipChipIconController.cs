/*
 * One chip icon in the inventory grid: setInfo stores the chip data, the spec and the sort number,
 * then shows owned against needed counts, a frame and background chosen by Quality, one to five
 * stars and the spec's icon.
 */
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;

public class UIEquipChipIconController :UIController 
{
	//碎片图标
	public UILabel needNum;    //需要碎片数量
	public UILabel nowNum;
	public Transform star;   //单个碎片上面有几颗星
	public UISprite quality;   //质量
	public UISprite diBackground;  //品质颜色背景框
	public UISprite equipIcon;   //图标装备碎片的图标
	
	public DChip equipData{ get; set; } 

	//装备
	public IEquip equipSpec{get;set;}

	//排序
	public int nameNum{get;set;}
	
	public UIEquipChipController uiRoot{get;set;}
	
	//设置信息
	public void setInfo(DChip equipData,IEquip  equipSpec,int num)
	{

		this.equipData = equipData;
		this.equipSpec = equipSpec;
		this.nameNum = num;
		string id = equipData.RefId;
		this.needNum.text =this.equipSpec.NeedNum.ToString();
		this.nowNum.text =this.equipData.ChipNum.ToString();
		// Only Quality 1 to 3 have sprites here, and any other value leaves the current sprites in
		// place.
		if (this.equipSpec.Quality == 1)
		{
			this.quality.spriteName = "suipian1";
			this.diBackground.spriteName = "pinzhidi1";
		}else if (this.equipSpec.Quality == 2)
		{
			this.quality.spriteName = "suipian2";
			this.diBackground.spriteName = "pinzhidi2";
		}else if (this.equipSpec.Quality == 3)
		{
			this.quality.spriteName = "suipian3";
			this.diBackground.spriteName = "pinzhidi3";
		}
		// Star children "xing-1" to "xing-5" are shown up to Star and hidden above it, so Star 3
		// shows stars 1 to 3 and hides 4 and 5.
		for (int i=1;i<=5;i++)
		{
			if (i <= this.equipSpec.Star)
			{
				this.star.FindChild("xing-"+i.ToString()).gameObject.SetActive(true);
			}else
			{
				this.star.FindChild("xing-"+i.ToString()).gameObject.SetActive(false);
			}
		}
		this.equipIcon.spriteName = equipSpec.Icon;
	
	}
}
