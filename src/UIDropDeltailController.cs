/*
 * Shows where a chip drops: the DChip passed in as transData is resolved by its RefId prefix to an
 * equip or hero spec, and each level name in that spec's drop list becomes one row built from
 * dropItem.
 */
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Application;
using LitJson;

public class UIDropDeltailController :UIController {

	//掉落情况详情
	public GameObject dropItem;
	public Transform gridTrans;//表示格子

	public DChip chipData { get; set; }

	private string[] dropList;

	// Use this for initialization
	void Start () {
		this.initBackground ();
		this.chipData = this.transData as DChip;
		// An "equip" prefix reads the equip spec's DropEquipLevel, and a "hero" prefix reads the
		// hero spec's DropHeroChip.
		if (this.chipData.RefId.StartsWith("equip"))
		{
			IEquip equip = FennoDexApplication.getSpecItem<IEquip>(chipData.RefId);
			this.dropList = equip.DropEquipLevel;
		} else if (this.chipData.RefId.StartsWith("hero"))
		{
			IHero hero = FennoDexApplication.getSpecItem<IHero>(chipData.RefId);
			this.dropList =  hero.DropHeroChip;
		} 

		for (int i = 0; i < this.dropList.Length;i++)
		{
			//生成一系列掉落ITEM
			GameObject go = GameObject.Instantiate(this.dropItem) as GameObject;
			LuaUtil.initGameObject(go,this.gridTrans,i.ToString());
			UIDropDetailsItemController itemCtrl = go.GetComponent<UIDropDetailsItemController>();
			// Each row receives one level name in spec order, and UIDropDetailsItemController then
			// looks that name up as an ILevel.
			itemCtrl.setDropInfo(this.dropList[i]);
		} 
	
	}

}
