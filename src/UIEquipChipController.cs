/*
 * Chip inventory screen with two grids: each time it is enabled it builds one icon per entry of
 * the shared "EquipChipList" and "HeroChipList" variables, hands each icon its chip data, its spec
 * and a back-reference to this controller, then saves the bag's NewChip count in PlayerPrefs
 * before refreshing the main screen's chip icon. OnDisable destroys every icon it made, so each
 * enable rebuilds from the current lists. Update shows the count for whichever backdrop, diban1 or
 * diban2, is active.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.UI;
using System.Collections.Generic;
using LitJson;
using FennoDex.Application;
using FennoDex.Event;
using com.model.thrift.game;
using FennoDex.Cache;

public class UIEquipChipController :UIController
{
	//碎片
	public Object itemPrefab;
	public Object heroitemPrefab;

	public Transform gridTransform;
	public Transform heroGirdTransform;

	public GameObject viewCamera;
	public UILabel hasChipNum;
	public UILabel allChipNum;
	public Transform diban1;
	public Transform diban2;

	/// <summary>
	/// These hold the icons made in OnEnable, sized to the list counts, so that OnDisable can
	/// destroy them.
	/// </summary>
	private GameObject[] item1;
	private GameObject[] item2;
	private int equipNum;
	private int heroNum;

	public DChip chipData { get; set; }

	public IEquip equipSpec{ get; set; }

	// Use this for initialization
	void Start () {
		this.initBackground ();
	}


	void OnEnable()
	{
		//此碎片的数量随装备的碎片数量而变化
		List<DChip> list = FennoDexApplication.Instance.Variables ["EquipChipList"] as List<DChip>;
		this.equipNum = list.Count;
		this.item1 = new GameObject[this.equipNum];
		// The loop is 1-based so that icon names and sort numbers start at "1", while the array
		// and the list are read at i-1.
		for (int i=1;i<=this.equipNum;i++)
		{
			this.item1[i-1] = Instantiate(this.itemPrefab) as GameObject;
			LuaUtil.initGameObject(item1[i-1],this.gridTransform,i.ToString());

			UIEquipChipIconController itemCtrl1 = this.item1[i-1].GetComponent<UIEquipChipIconController>();
			itemCtrl1.uiRoot = this;
			DChip chipData = list[i-1];
			string id = chipData.RefId;
			IEquip equipChipSpec = FennoDexApplication.getSpecItem<IEquip> (id);
			itemCtrl1.setInfo (chipData, equipChipSpec, i);

			// Reposition runs after every added icon, so the grid is laid out again for each item.
			this.gridTransform.gameObject.GetComponent<UIGrid>().Reposition();
		}

		List<DChip> list2 = FennoDexApplication.Instance.Variables ["HeroChipList"] as List<DChip>;
		this.heroNum = list2.Count;
		this.item2 = new GameObject[this.heroNum];
		for (int i =1;i<=this.heroNum;i++)
		{
			this.item2[i-1] = Instantiate(this.heroitemPrefab) as GameObject;
			LuaUtil.initGameObject(item2[i-1],this.heroGirdTransform,i.ToString());
			UIHeroChipItemController itemCtrl2 = this.item2[i-1].GetComponent<UIHeroChipItemController>();
			itemCtrl2.uiRoot = this;
			DChip chipData = list2[i-1];
			string id = chipData.RefId;
			IHero heroChipSpec = FennoDexApplication.getSpecItem<IHero>(id);
			itemCtrl2.heroSpec = heroChipSpec;
			itemCtrl2.setData(chipData);

			this.heroGirdTransform.gameObject.GetComponent<UIGrid>().Reposition();
		}

		DBag dbag = FennoDex.Application.FennoDexApplication.Instance.Variables["DBag"] as DBag;
		// The value is stored under "ui-chip-mark" before updateChipIcon is called, so that
		// refresh runs after the new mark is saved.
		PlayerPrefs.SetInt("ui-chip-mark",dbag.NewChip);

		UIMainController.Instance.updateChipIcon();

	}

	void Update()
	{
		if (this.diban1.gameObject.activeInHierarchy)
		{
			this.hasChipNum.text = equipNum.ToString();
			// The total is a fixed "99", not taken from any list.
			this.allChipNum.text = "99";
		}else if (this.diban2.gameObject.activeInHierarchy)
		{
			this.hasChipNum.text = heroNum.ToString();
			this.allChipNum.text = "99";
		}
	}

	void OnDisable()
	{
		for (int i=0;i<this.item1.Length;i++)
		{
			DestroyImmediate(this.item1[i]);
		}

		for (int i=0;i<this.item2.Length;i++)
		{
			DestroyImmediate(this.item2[i]);
		}
	}


}
