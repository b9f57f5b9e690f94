/*
 * Runs a paid summon from a shop and animates the result. onClick checks the balance shown in the
 * shop labels, posts an MShopOperation summon request and disables the shop buttons. handleMessage
 * stores whichever item the server returned, keeps its id in awardId and sets canClick to false.
 * That, with canShank set true by onClick, starts Update, which moves a highlight frame between
 * random slots and slows down as timer grows. Near maxTimer it calls shank(true) to park the frame
 * on the slot the server reported, then re-enables the buttons and calls openDetail.
 */
using System.Collections.Generic;
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Event;

public class ChooseEquipDelegate : FennoDex.Delegate.UIDelegate {

	public UIShopController shopCtrl;

	private UIMainController mainCtrl;
	private Transform randomButton;
	private Transform shankKuang;
	/// <summary>
	/// False from a summon response until the animation ends; Update animates only while this is
	/// false and canShank is true.
	/// </summary>
	private bool canClick;
	/// <summary>
	/// True while Update may pick a new slot; false while the current frame stays visible.
	/// </summary>
	private bool canRandom;
	private bool canShank;
	private bool canStop;
	private float timer;
	private float shankTimer;
	private float destroyShankTimer;
	/// <summary>
	/// Seconds between highlight moves: 0.1 at the start, then recomputed in Update as
	/// (timer/maxTimer)^2.
	/// </summary>
	private float shankRate;
	private float maxTimer;
	/// <summary>
	/// Cached 1/maxTimer (0.2 for 5 seconds), so the rate formula multiplies instead of dividing.
	/// </summary>
	private float timeDivisor;
	private int randomNum;
	private int preNum;
	private DEquip equip;
	/// <summary>
	/// After a response: empty if nothing below matched, "null" if no shop came back, otherwise a
	/// ref id, with hero chips prefixed "c-".
	/// </summary>
	private string awardId;
	private DShop shop;
	/// <summary>
	/// Zero-based slot index from the server; slot objects are named from "1", hence shankNum+1 in
	/// shank.
	/// </summary>
	private int shankNum;
	private int awardNum;

	private DCity city;

	/// <summary>
	/// True when the returned equipment's RefId is already in EquipList; openDetail then shows an
	/// error instead of the detail view.
	/// </summary>
	private bool haveAward;

	private void Start() 
	{
		city = FennoDex.Application.FennoDexApplication.Instance.Variables["DCity"] as DCity;
		mainCtrl = UIMainController.Instance;
		randomButton = null;
		timer = 0.0f;
		shankTimer = 0f;
		destroyShankTimer = 0f;
		shankRate = 0.1f;
		randomNum = 0;
		preNum = 0;
		maxTimer = 5.0f;
		timeDivisor = 1.0f / maxTimer;
		canClick = true;
		canRandom = true;
		canShank = true;
		canStop = false;
	}

	public void onClick(GameObject obj)
	{
		if (canClick) {
			DCity s = FennoDexApplication.Instance.Variables["DCity"] as DCity;
			DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string price = shopCtrl.diamondPrice.text;
			// The diamond balance comes from the cornNum label minus the diamondPrice label, so
			// both must hold integer text or int.Parse throws.
			if (int.Parse(shopCtrl.cornNum.text) - int.Parse(price) >= 0 && obj.name.Equals("choujiang-1")) { // diamond
				HttpRequest req = HttpRequest.createInstance (typeof(com.message.thrift.city.MShopOperation));
				req.HandleMessage = this.handleMessage;
				com.message.thrift.city.MShopOperation data = req.RequestData as com.message.thrift.city.MShopOperation;
				data.OpType = com.message.thrift.city.MShopOperationConstants.SUMMON_EQUIP;
				data.CityId = city.Id_I;
				data.ShopType = shopCtrl.type;
				// Maps shop type to summon type; "activity" also pays in diamonds, and any other
				// type leaves SummonType as the request created it.
				if(shopCtrl.type=="normal")
				{
					data.SummonType = "diamond";
				}
				else if(shopCtrl.type=="pvp")
				{
					data.SummonType = "pvp";
				}
				else if(shopCtrl.type=="guild")
				{
					data.SummonType = "guild";
				}
				else if(shopCtrl.type=="kingdom"){
					data.SummonType = "kingdom";
				}
				else if(shopCtrl.type=="activity"){
					data.SummonType = "diamond";
				}
				else if(shopCtrl.type=="heroSoul")
				{
					data.SummonType="heroSoul";
				}

				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();

				shopCtrl.summonGoldButton.isEnabled = false;
				shopCtrl.summonDiamondButton.isEnabled = false;
				shopCtrl.refreshButton.isEnabled = false;

				canShank = true;
				// A non-null awardId means an earlier summon left its frame on the old slot (still
				// indexed by the previous shankNum), so it is hidden here.
				if(awardId!=null)
				{
					shank(false);
				}
			}
			else if(profile.CurRes[0] - int.Parse(shopCtrl.goldPrice.text) >= 0 && obj.name.Equals("choujiang-2"))
			{// gold
				
				HttpRequest req = HttpRequest.createInstance (typeof(com.message.thrift.city.MShopOperation));
				req.HandleMessage = this.handleMessage;
				com.message.thrift.city.MShopOperation data = req.RequestData as com.message.thrift.city.MShopOperation;
				data.OpType = com.message.thrift.city.MShopOperationConstants.SUMMON_EQUIP;
				data.CityId = city.Id_I;
				data.ShopType = shopCtrl.type;
				data.SummonType = "gold";
				HttpTransport.Instance.post (req);
				UIManager.waiting.show ();
				
				shopCtrl.summonGoldButton.isEnabled = false;
				shopCtrl.summonDiamondButton.isEnabled = false;
				shopCtrl.refreshButton.isEnabled = false;
				
				canShank = true;

				if(awardId!=null)
				{
					shank(false);
				}
			}
			else
			{
				// Neither balance suffices or the button name matched neither branch: raise
				// Game.BuyField so the player can top up.
				GameEvent e = LuaUtil.createGameEvent( "Game.BuyField" );
				EventManager.Instance.pushEventAndExcute(e,shopCtrl.gameObject);
				canClick = true;
			}
		}
	}

	private void handleMessage(IRequest req) {

		com.message.thrift.city.MShopOperation data = (object)MessageUtil.getResponseData (req) as com.message.thrift.city.MShopOperation;
		equip = data.ResEquip;
		DMedica medica = data.ReMedica;
		DProp prop = data.ResProp;
		DGem gem = data.ResGem;
		DChip chip = data.ResHeroChip;
		DChip equipChip = data.ResEquipChip; 
		DBag bag = data.ResBag;
		DCity city = data.ResCity;

		shankNum = data.Num;
		shop = data.ResShop;
		// Reset so that only this response sets awardId; when several items return, the last
		// non-null one below wins.
		awardId = string.Empty;
		haveAward = false;
		//update player data !!
		if (equip != null && bag != null && city != null) 
		{
			List<DEquip> equipList = FennoDexApplication.Instance.Variables ["EquipList"]as List<DEquip>;
			for(int i=0;i<equipList.Count;i++)
			{
				if(equipList[i].RefId == equip.RefId)
				{
					 haveAward = true;
					 break;
				}

			}
			if(!haveAward)
			{
				K0Util.instance.updatePlayerData("EquipList",equip);
			}
			K0Util.instance.updatePlayerData (bag);
			mainCtrl.SetGoldAndDiamondAndFriend ();
			awardId = equip.RefId;
		}
		if (equipChip != null) 
		{
			K0Util.instance.updatePlayerData ("EquipChipList",equipChip);
			awardId = equipChip.RefId;
		}
		if( chip != null) 
		{
			K0Util.instance.updatePlayerData ("HeroChipList",chip);
			awardId = "c-" + chip.RefId;
		}
		if (prop != null) 
		{
			K0Util.instance.updatePlayerData ("PropList",prop);
			awardId = prop.RefId;
		}
		if (gem != null) 
		{
			K0Util.instance.updatePlayerData ("GemList",gem);
			awardId = gem.RefId;
		}
		if (medica != null) 
		{
			K0Util.instance.updatePlayerData ("MedicaList", medica);
			awardId = medica.RefId;
		}
		if (data.ResPlayerProfile != null) 
		{
			K0Util.instance.updatePlayerData (data.ResPlayerProfile);
			mainCtrl.updateRes();
		}
		if (bag != null && city != null) 
		{
			K0Util.instance.updatePlayerData (bag);
			mainCtrl.SetGoldAndDiamondAndFriend ();
		}
		// Without a shop in the reply, awardId becomes "null" rather than empty, which changes how
		// openDetail treats it.
		if(shop==null)
		{
			awardId = "null";
		}
		awardNum = data.AwardNum;
		shopCtrl.refreshShop(shopCtrl.type);
		
		K0Util.instance.checkMessageExtension(data);

		UIManager.waiting.hide ();
		// Starts the highlight animation in Update; the mask blocks other input until it ends.
		canClick = false;
		shopCtrl.mask.SetActive(true);
	}

	private void Update()
	{
		if (!canClick && canShank)
		{
			{
				shankTimer += Time.deltaTime;
				// Phase one picks a slot once shankTimer exceeds shankRate; phase two keeps the
				// frame up for about shankRate-0.02 seconds.
				if (shankTimer > shankRate) 
				{
					if(canRandom)
					{

						// Random.Range with ints excludes the upper bound, so slots 1 to 11.
						randomNum = Random.Range(1, 12);
						// Within one interval of maxTimer (after 4.9 s when the rate is 0.1), stop
						// randomising and show the real award slot.
						if(timer>maxTimer-shankRate)
						{
							shank(true);
						}
						else if(preNum!=randomNum)
						{
							preNum = randomNum;
							shankKuang = shopCtrl.itemTrans.FindChild(randomNum.ToString()).GetChild(0).FindChild("UIShopKuang1");
							shankKuang.gameObject.SetActive(true);
							canRandom = false;
						}
						else 
						{
							
						}
					}
					else
					{
						destroyShankTimer += Time.deltaTime;
						if (destroyShankTimer > shankRate-0.02f) 
						{
							// Past maxTimer the animation ends: controls are restored, the rate
							// goes back to 0.1 and the award detail opens.
							if (timer > maxTimer) 
							{
								timer = 0f;
								canClick = true;
								canStop = false;
								shopCtrl.summonGoldButton.isEnabled = true;
								shopCtrl.summonDiamondButton.isEnabled = true;
								shopCtrl.refreshButton.isEnabled = true;
								canShank = false;
								shankRate = 0.1f;
								shopCtrl.mask.SetActive(false);
								openDetail();
							}
							else
							{
								shankKuang.gameObject.SetActive(false);
								canRandom = true;
								canStop = true;
								destroyShankTimer = 0f;
								// Example: at timer 2.5 with maxTimer 5 the rate is (0.2*2.5)^2 =
								// 0.25 s; early on it is near zero, so the frame moves almost
								// every frame.
								shankRate = Mathf.Pow(timeDivisor*timer,2f);
								// Setting shankTimer equal to the new rate means the next frame
								// that adds any time picks a slot at once.
								shankTimer = shankRate;
							}
						}
					}
				}

				timer += Time.deltaTime;
			}
		}
		
	}

	public void shank(bool s)
	{
		// Slot children are named 1-based, so server slot 0 is child "1".
		shankKuang = shopCtrl.itemTrans.FindChild((shankNum+1).ToString()).GetChild(0).FindChild("UIShopKuang1");
		if(s)
		{
			shankKuang.gameObject.SetActive(true);
			canRandom = false;
		}
		else
		{
			shankKuang.gameObject.SetActive(false);
		}
	}

	public void openDetail()
	{
		// Needs both a shop reply and a non-empty awardId; the selected count awardNum is shared
		// through the variables for the detail view.
		if(shop!=null && awardId!= string.Empty)
		{
			if(haveAward)
			{
				FennoDex.UI.UIManager.Instance.popErrorDlg("ui.King.buySame");
			}
			else
			{
				K0Util.instance.updatePlayerData(shop);
				string currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
				GameObject root = FennoDexApplication.Instance.Variables[currentScene + "Root"] as GameObject;
				LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"selectShopItemNum",awardNum);
				LuaUtil.openShopDetail(awardId,root,"choose");
			}
		}
	}

}
