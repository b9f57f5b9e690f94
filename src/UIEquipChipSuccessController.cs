/*
 * Result panel for a newly made equipment: Start reads the IEquip from transData. When its SuitId
 * is not the text "null", it shows the suit name coloured by the gift dungeon's attribute, the
 * three member names and stars, and the suit bonus text, and it brightens the members the shown
 * hero wears. Without a suit those parts are hidden. In both cases it then fills battle stats from
 * Reinforcement.getNewBattleProperty, the stars, the icon, the job label and a price line.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.UI;
using System.Collections.Generic;
using LitJson;
using FennoDex.Util;


public class UIEquipChipSuccessController : UIController {
	public UILabel buweiLabel;
	public UILabel zhiyeLabel;
	public UILabel bangdingLabel;
	public Transform starTransform;
	public UILabel liliang;
	public UILabel fangyu;
	public UILabel shengming;
	public UILabel xilie;
	public UILabel taozhuang1;
	public UILabel taozhuang2;
	public UILabel taozhuang3;

	public Transform suit1;
	public Transform suit2;
	public Transform suit3;

	public Transform starRoot;

	public UISprite equipIcon;
	// Use this for initialization
	void Start () {
		this.initBackground ();
		//装备
		IEquip equipSpec = this.transData as IEquip;
		string suit = equipSpec.SuitId;
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;

		//有套装
		if (!suit.Equals("null"))
		{
			ISuit suitSpec = FennoDexApplication.getSpecItem<ISuit>(suit);
			this.xilie.text = JsonUtil.getString(stringConfig,"ui.equip.suit.name."+suit);
			IEquip kkEquip = FennoDexApplication.getSpecItem<IEquip>(suitSpec.SuitFormula[0]);
			//获取套装关卡id
			string giftDungeonId = kkEquip.GiftList[1];

			if (!giftDungeonId.Equals("null"))
			{
				IDungeon giftDungeon = FennoDexApplication.getSpecItem<IDungeon>(giftDungeonId);
				int attribute = giftDungeon.Attribute;
				// Attribute picks the colour: 1 is red, 2 is blue, 3 is green, 4 is near black,
				// and any other value is white.
				if (attribute == 1 )
				{
					this.xilie.color = new Color(1.0f,0,0,1.0f);
				}else if (attribute == 2)
				{
					this.xilie.color = new Color(0,0,1.0f,1.0f);
				}else if (attribute == 3)
				{
					this.xilie.color = new Color(0,1.0f,0,1.0f);
				}else if (attribute ==4)
				{
					this.xilie.color = new Color(0.1f,0.1f,0.1f,1.0f);
				}else
				{
					this.xilie.color = new Color(1.0f,1.0f,1.0f,1.0f);
				}

			}
			// There are only three member slots, so SuitFormula is read at indexes 0 to 2.
			UILabel uilab1 = suit1.FindChild("mingzi").gameObject.GetComponent<UILabel>();
			UILabel uilab2 = suit2.FindChild("mingzi").gameObject.GetComponent<UILabel>();
			UILabel uilab3 = suit3.FindChild("mingzi").gameObject.GetComponent<UILabel>();
			uilab1.text = JsonUtil.getString(stringConfig,"ui.equip.name."+suitSpec.SuitFormula[0]);
			uilab2.text = JsonUtil.getString(stringConfig,"ui.equip.name."+suitSpec.SuitFormula[1]);
			uilab3.text = JsonUtil.getString(stringConfig,"ui.equip.name."+suitSpec.SuitFormula[2]);
		

			int[] giftProperty = suitSpec.GiftProperty;
			int[] giftElement = suitSpec.GiftElement;
			float[] giftExtend = suitSpec.GiftExtend;

			string uiString = string.Empty;
			// The bonus text joins a label and a value for each non-zero entry, with labels
			// numbered from 1; for example, GiftProperty {0, 15} adds only the "property-2" label
			// followed by "15". Nothing separates the entries.
			for (int i=0;i<giftProperty.Length;i++)
			{
				string uiStr = string.Empty;
				if (giftProperty[i] != 0)
				{
					uiStr = JsonUtil.getString(stringConfig,"ui.equip.suit.property-"+(i+1).ToString())+giftProperty[i].ToString();
				}
				uiString +=  uiStr;
			}

			for (int i=0;i<giftElement.Length;i++)
			{
				string uiStr = string.Empty;
				if (giftElement[i] != 0)
				{
					uiStr = JsonUtil.getString(stringConfig,"ui.equip.suit.element-"+(i+1).ToString())+giftElement[i].ToString();
				}
				uiString +=  uiStr;
			}
			for (int i=0;i<giftExtend.Length;i++)
			{
				string uiStr = string.Empty;
				if (giftExtend[i] != 0)
				{
					uiStr = JsonUtil.getString(stringConfig,"ui.equip.suit.extend-"+(i+1).ToString())+giftExtend[i].ToString();
				}
				uiString +=  uiStr;
			}

			this.taozhuang3.text = uiString;
			
			//设置套装的会有哪些装备
			for (int i=0;i<3;i++)
			{
				Transform tran =  starRoot.FindChild("xingdengji-"+(i+1).ToString());
				IEquip equ =  FennoDexApplication.getSpecItem<IEquip>(suitSpec.SuitFormula[i]);
				for (int star=1;star<=5;star++)
				{
					if (star <= equ.Star)
					{
						tran.FindChild("xing-"+star.ToString()).gameObject.SetActive(true);
					}else
					{
						tran.FindChild("xing-"+star.ToString()).gameObject.SetActive(false);
					}
				}
			}
			//英雄是否拥有此套装的装备，有则进行颜色变化
			object herodata=null;
			// The hero comparison runs only when "HeroInfoData" exists in the shared variables.
			if(FennoDexApplication.Instance.Variables.TryGetValue("HeroInfoData",out herodata))
			{
			DHero heroIns = herodata as DHero;

			List<DEquip> equip = heroIns.Equip;
			if (equip != null)
			{
				int counter = 0;
			for (int i=0;i<equip.Count;i++)
			{

				DEquip dequip = equip[i];
				string did = dequip.RefId;

				//如果英雄的穿戴的装备id与属于同一套装的装备id一致，则这件装备的名字换为白色
				for (int index = 0;index < suitSpec.SuitFormula.Length;index++)
				{
					// Each worn item that matches a member turns that member's name white and adds
					// one to counter; the bonus text brightens only when counter equals the member
					// count, for example 3 of 3.
					if (suitSpec.SuitFormula[index] == did)
					{
						UILabel ilabel = starRoot.FindChild("xingdengji-"+(index+1).ToString()).FindChild("mingzi").GetComponent<UILabel>();
						ilabel.color = new Color(1.0f,1.0f,1.0f,1.0f);
						counter ++;
					}
				}

			}
				if (counter == suitSpec.SuitFormula.Length)
				{
					//高亮显示
					this.taozhuang3.color = new Color(1.0f,1.0f,1.0f,1.0f);
				}
			}
			}
		}
		//没有这个套装，界面应要改变
		else
		{
			//隐藏不用的界面
			this.xilie.gameObject.SetActive(false);
			this.suit1.gameObject.SetActive(false);
			this.suit2.gameObject.SetActive(false);
			this.suit3.gameObject.SetActive(false);
			this.taozhuang3.text = string.Empty;
		}
		
		// Indexes 0, 1 and 2 of the result fill liliang, fangyu and shengming.
		float[] enAttr = Reinforcement.Instance.getNewBattleProperty(equipSpec);

		//战斗力的变化
		this.liliang.text = enAttr[0].ToString();
		this.fangyu.text = enAttr[1].ToString();
		this.shengming.text = enAttr[2].ToString();
		this.taozhuang1.text = string.Empty;
		this.taozhuang2.text = string.Empty;

		//星级
		int starNum = equipSpec.Star;
		// Stars are only hidden here: children named "1" to "5" above Star are switched off, and
		// none are switched back on.
		for (int i=1;i<=5;i++)
		{
			if (i>starNum)
			{
				this.starTransform.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}

		this.equipIcon.spriteName = equipSpec.Icon;
		
		//职业
		int zhiye = equipSpec.Job;
		// Job 1 and job 2 get their own strings, and any other value uses job.3.
		if (zhiye == 1)
		{
			this.zhiyeLabel.text = JsonUtil.getString(stringConfig,"ui.common.job.1");
		} else if (zhiye == 2)
		{
			this.zhiyeLabel.text = JsonUtil.getString(stringConfig,"ui.common.job.2");
		}else
		{
			this.zhiyeLabel.text = JsonUtil.getString(stringConfig,"ui.common.job.3");
		}
		
		//价格
		this.bangdingLabel.text = JsonUtil.getString(stringConfig,"ui.common.price")+":99";

		this.equipIcon.spriteName = equipSpec.Icon;
		
		
	}
	

}
