/*
 * Shows one piece of equipment and the list of the player's heroes it can be given to. init reads
 * the DEquip passed in and fills the equipment's name, gift text and four stat labels. It then
 * creates one UIEquipGiveItemController row per hero in the HeroList variable and calls
 * sortAndFilt. sortAndFilt keeps only heroes whose job, hand count and quality fit the equipment,
 * orders them with an insertion sort, and moves the gift hero to the front. attachItems then
 * numbers the rows under gridTrans and repositions the grid. Rows read equipData through uiRoot,
 * so equipData must be set before any row is built.
 */
using UnityEngine;
using FennoDex.UI;
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.base_1;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class UIEquipGiveController : UIController {
	
	/// <summary>
	/// Holding parent for hero rows. Every row is first created here, and sortAndFilt hands
	/// qualifying rows back here before attachItems moves the chosen ones to gridTrans.
	/// </summary>
	public Transform tempAnchor;
	/// <summary>
	/// Parent of the displayed rows. It must carry a UIGrid, which attachItems repositions.
	/// </summary>
	public Transform gridTrans;
	
	/// <summary>
	/// Each row's createHeroAvator reads this as the camera reference for its hero model.
	/// </summary>
	public GameObject heroViewCamera;
	
	public UILabel liliang;
	public UILabel fangyu;
	public UILabel shengming;
	public UILabel moli;
	
	public UnityEngine.Object itemPrefab;
	
	public UILabel nameL;
	public UnityEngine.Object iconPrefab;
	public Transform iconAnchor;
	
	public UILabel giftLabel;
	
	/// <summary>
	/// Rows keyed 1..N in HeroList order, because init adds index i under key i+1. sortAndFilt
	/// relies on these contiguous keys when it loops from 1 to Count.
	/// </summary>
	private Dictionary<int, UIEquipGiveItemController> itemCtrls = new Dictionary<int, UIEquipGiveItemController>();
	public Transform[] shuxingTransform;
	
	
	public override void init (object param)
	{
		// transData is kept too, because sortAndFilt reads the equipment back from it rather than
		// from equipData.
		transData = param;
		equipData = transData as DEquip;
		GameObject icon = GameObject.Instantiate(iconPrefab) as GameObject;
		LuaUtil.initGameObject(icon,iconAnchor,"icon");
		UIEquipIconController equipIconController = icon.GetComponent<UIEquipIconController>();
		
		JsonData stringPool = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		string specID = equipData.RefId;
		
		IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(specID);
		nameL.text = JsonUtil.getString(stringPool,"ui.equip.name." + equipSpec.Id, new object[0]);
		
		// GiftList[0] is looked up as a hero name and GiftList[1] as a dungeon name. The literal
		// string "null" marks an empty slot, and the label shows whichever slot is set.
		if(equipSpec.GiftList[0].Equals("null"))
		{
			giftLabel.text = JsonUtil.getString(stringPool,"ui.dungeon.name." + equipSpec.GiftList[1], new object[0]);
		}
		else if(equipSpec.GiftList[1].Equals("null"))
		{
			giftLabel.text = JsonUtil.getString(stringPool,"ui.hero.name." + equipSpec.GiftList[0], new object[0]);
		}
		else
		{
			// When both slots are set, the two names are looked up separately and shown together.
			giftLabel.text = JsonUtil.getString(stringPool,"ui.dungeon.name." + equipSpec.GiftList[1], new object[0]) + " " + JsonUtil.getString(stringPool,"ui.hero.name." + equipSpec.GiftList[0], new object[0]);
		}
		
		// getBattleProperty gives the four stats at indexes 0 to 3. The rows compare against the
		// same array for this equipment.
		int[] arr = Reinforcement.Instance.getBattleProperty(equipData);
		int strength = arr[0];
		liliang.text = strength.ToString();
		int speed = arr[1];
		fangyu.text = speed.ToString();;
		int intellgent = arr[2];
		shengming.text = intellgent.ToString();
		int stamina = arr[3];
		moli.text = stamina.ToString();
		
		equipIconController.setInfo(equipData,equipSpec);
		
		// Row order here follows HeroList; sortAndFilt decides the display order later.
		List<DHero> data = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		for(int i=0; i<data.Count; i++)
		{
			DHero d = data[i];
			IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(d.RefId);
			
			GameObject item = GameObject.Instantiate(itemPrefab) as GameObject;
			LuaUtil.initGameObject(item,tempAnchor,i.ToString());
			UIEquipGiveItemController itemController = item.GetComponent<UIEquipGiveItemController>();
			// uiRoot and heroSpec must be set before setData, which reads both. The avatar needs
			// uiRoot, and the stat comparison needs uiRoot.equipData.
			itemController.uiRoot = this;
			itemController.heroSpec = heroSpec;
			
			itemController.setData(d);
			
			itemCtrls.Add(i+1, itemController);
			
		}
		
		
		// One flag per quality band. All true means no quality is hidden on first display.
		bool[] qualityBoo = {true,true,true};
		sortAndFilt(0,qualityBoo);
		
		inited = true;
	}
	
	public bool isGiftHero = false;
	public DEquip equipData;
	
	/// <summary>
	/// initBackground comes from UIController and runs when Unity starts the component, separately
	/// from init.
	/// </summary>
	void Start()
	{
		initBackground();
	}
	
	private bool inited = false;
	
	
	/// <summary>
	/// Rebuilds the visible list. Only filterType 0 adds rows; any other value leaves sortTable
	/// empty, so no row reaches gridTrans. qualityFilter needs at least three entries: quality 1
	/// and 2 use indexes 0 and 1, and quality 3 and 4 share index 2.
	/// </summary>
	public void sortAndFilt(int filterType,bool[] qualityFilter)
	{
		DEquip dequipData = transData as DEquip;
		string ID = dequipData.RefId;
		IEquip ie = FennoDexApplication.getSpecItem<IEquip>(ID);
		
		#region 判断是否是礼物英雄
		isGiftHero = false;
		#endregion
		// Rows whose hero quality is below the equipment's are not handed back to tempAnchor. They
		// are also left out of sortTable below.
		for (int j=1; j<=itemCtrls.Count; j++) 
		{
			//超越装备等级的英雄不显示
			if(itemCtrls[j].heroSpec.Quality >= ie.Quality)
			{
				UIEquipGiveItemController item = itemCtrls[j];
				LuaUtil.initGameObject(item.gameObject,tempAnchor,j.ToString());
			}
		}
		LinkedList<UIEquipGiveItemController> sortTable  = new LinkedList<UIEquipGiveItemController>();
		for(int i=1;i<=itemCtrls.Count;i++)
		{
			#region 数据取得
			UIEquipGiveItemController currentItem = itemCtrls[i];
			DHero currentHeroData = currentItem.data;
			IHero currentHeroSpec = currentItem.heroSpec;
			int job = currentHeroSpec.Job;
			float[] battleAttribute = new float[currentHeroSpec.BattleProperty.Length];
			battleAttribute = LuaUtil.getBattleAttribute(currentHeroData,string.Empty);
			float[] tempAttribute = battleAttribute;
			#endregion
			int quality = currentHeroSpec.Quality;
			if(quality == 4)
				quality = 3;
			if(filterType == 0)
			{
			
				if(qualityFilter[quality -1] && itemCtrls[i].heroSpec.Quality >= ie.Quality)
				{
					bool isInserted = false;
					LinkedListNode<UIEquipGiveItemController> node = sortTable.First;
					// First branch covers a weapon or shield for a one-handed hero of the
					// equipment's job. Second branch covers any other type for that job, but
					// offers a backpack only to two-handed heroes. Heroes matching neither branch
					// never enter sortTable and are not shown.
					if(ie.Job == currentHeroSpec.Job && currentHeroSpec.IsBothHands == 0 && (ie.Type == (int)ASSET_INFO.WEAPON || ie.Type == (int)ASSET_INFO.SHIELD))
					{
						// Insertion sort, highest first. It compares battle attribute 0, then
						// quality (the clamped value), then Star, then BattleProperty 2, 1 and 3,
						// then the number after '-' in the hero Id. The new row goes before the
						// first node it beats; on a full tie it walks on, so equal rows keep
						// HeroList order. Example: with the list 150, 120, 90, a new 120 row whose
						// quality is lower than the existing 120's passes that node and lands
						// before 90.
						while(node != null)
						{
							UIEquipGiveItemController tempItem = node.Value;
							float[] tempInfo = LuaUtil.getBattleAttribute(tempItem.data,string.Empty);
							if(tempInfo[0] < tempAttribute[0])
							{
								sortTable.AddBefore(node,currentItem);
								isInserted = true;
								break;
							}
							else if(tempInfo[0] == tempAttribute[0])
							{
								if(tempItem.heroSpec.Quality < quality)
								{
									sortTable.AddBefore(node,currentItem);
									isInserted = true;
									break;
								}
								else if(tempItem.heroSpec.Quality == quality)
								{
									if(tempItem.heroSpec.Star < currentHeroSpec.Star)
									{
										sortTable.AddBefore(node,currentItem);
										isInserted = true;
										break;
									}
									else if(tempItem.heroSpec.Star == currentHeroSpec.Star)
									{
										if(tempItem.heroSpec.BattleProperty[2] < currentHeroSpec.BattleProperty[2])
										{
											sortTable.AddBefore(node,currentItem);
											isInserted = true;
											break;
										}
										else if(tempItem.heroSpec.BattleProperty[2] == currentHeroSpec.BattleProperty[2])
										{
											if(tempItem.heroSpec.BattleProperty[1] < currentHeroSpec.BattleProperty[1])
											{
												sortTable.AddBefore(node,currentItem);
												isInserted = true;
												break;
											}
											else if(tempItem.heroSpec.BattleProperty[1] == currentHeroSpec.BattleProperty[1])
											{
												if(tempItem.heroSpec.BattleProperty[3] < currentHeroSpec.BattleProperty[3])
												{
													sortTable.AddBefore(node,currentItem);
													isInserted = true;
													break;
												}
												else if(tempItem.heroSpec.BattleProperty[3] == currentHeroSpec.BattleProperty[3])
												{
													// Hero Ids must contain '-' followed by an integer,
													// otherwise the index or Int32.Parse throws.
													string[] str = tempItem.heroSpec.Id.Split('-');
													string[] str1 = currentHeroSpec.Id.Split('-');
													int temp = Int32.Parse(str[1]);
													int temp1 = Int32.Parse(str1[1]);
													if(temp < temp1 )
													{
														sortTable.AddBefore(node,currentItem);
														isInserted = true;
														break;
													}
												}
											}
										}
									}
								}
							}
							node = node.Next;
						}
						// A row that beats no node, or meets an empty list, goes last.
						if(!isInserted)
							sortTable.AddLast(currentItem);
					}
					else if(ie.Job == currentHeroSpec.Job && ie.Type != (int)ASSET_INFO.WEAPON && ie.Type != (int)ASSET_INFO.SHIELD && (currentHeroSpec.IsBothHands == 1 || ie.Type != (int)ASSET_INFO.BACKPACK))
					{
						// Same ordering as the weapon and shield branch above.
						while(node != null)
						{
							UIEquipGiveItemController tempItem = node.Value;
							float[] tempInfo = LuaUtil.getBattleAttribute(tempItem.data,string.Empty);
							if(tempInfo[0] < tempAttribute[0])
							{
								sortTable.AddBefore(node,currentItem);
								isInserted = true;
								break;
							}
							else if(tempInfo[0] == tempAttribute[0])
							{
								if(tempItem.heroSpec.Quality < quality)
								{
									sortTable.AddBefore(node,currentItem);
									isInserted = true;
									break;
								}
								else if(tempItem.heroSpec.Quality == quality)
								{
									if(tempItem.heroSpec.Star < currentHeroSpec.Star)
									{
										sortTable.AddBefore(node,currentItem);
										isInserted = true;
										break;
									}
									else if(tempItem.heroSpec.Star == currentHeroSpec.Star)
									{
										if(tempItem.heroSpec.BattleProperty[2] < currentHeroSpec.BattleProperty[2])
										{
											sortTable.AddBefore(node,currentItem);
											isInserted = true;
											break;
										}
										else if(tempItem.heroSpec.BattleProperty[2] == currentHeroSpec.BattleProperty[2])
										{
											if(tempItem.heroSpec.BattleProperty[1] < currentHeroSpec.BattleProperty[1])
											{
												sortTable.AddBefore(node,currentItem);
												isInserted = true;
												break;
											}
											else if(tempItem.heroSpec.BattleProperty[1] == currentHeroSpec.BattleProperty[1])
											{
												if(tempItem.heroSpec.BattleProperty[3] < currentHeroSpec.BattleProperty[3])
												{
													sortTable.AddBefore(node,currentItem);
													isInserted = true;
													break;
												}
												else if(tempItem.heroSpec.BattleProperty[3] == currentHeroSpec.BattleProperty[3])
												{
													string[] str = tempItem.heroSpec.Id.Split('-');
													string[] str1 = currentHeroSpec.Id.Split('-');
													int temp = Int32.Parse(str[1]);
													int temp1 = Int32.Parse(str1[1]);
													if(temp < temp1 )
													{
														sortTable.AddBefore(node,currentItem);
														isInserted = true;
														break;
													}
												}
											}
										}
									}
								}
							}
							node = node.Next;
						}
						if(!isInserted)
							sortTable.AddLast(currentItem);
					}
				}
				
			}
		}
		
		LinkedList<UIEquipGiveItemController> sortTable1 = new LinkedList<UIEquipGiveItemController>() ;
		LinkedListNode<UIEquipGiveItemController> lastGiftNode = null;
		
		// Moves the hero named in GiftList[0] to the front while keeping the rest in order. If
		// several rows match, they keep their sorted order.
		foreach(UIEquipGiveItemController uheroGridItem in sortTable)
		{
			if(uheroGridItem.heroSpec.Id.Equals(ie.GiftList[0]))
			{
				lastGiftNode = lastGiftNode == null ? sortTable1.AddFirst(uheroGridItem) : sortTable1.AddAfter(lastGiftNode,uheroGridItem);
			}
			else
				sortTable1.AddLast(uheroGridItem);
		}
		
		attachItems(sortTable1);
	}
	
	/// <summary>
	/// Hands each row to LuaUtil.initGameObject with gridTrans and its 1-based position as name, in
	/// list order. It then asks the UIGrid to lay the children out.
	/// </summary>
	private void attachItems(LinkedList<UIEquipGiveItemController> sortTable)
	{
		int index = 1;
		foreach(UIEquipGiveItemController uhg in sortTable)
		{
			LuaUtil.initGameObject(uhg.gameObject,gridTrans,index.ToString());
			index ++;
		}
		gridTrans.gameObject.GetComponent<UIGrid>().Reposition();
	}
	
}
