/*
 * Drives one sky level thumbnail on the Skyland map. SkylandController creates or reuses these
 * items and passes each one its DSkyland in initLevelItem. LockState then picks the door animation
 * and shows either the magic stone cost or the summoned monster with its experience bar. A click
 * opens a task guide, spends stones through an open request, or pops the detail UI. After an open
 * reply, the item and the scene controller's index both hold the returned level.
 */
using UnityEngine;
using LitJson;
using Thrift.Protocol;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;

public class SkyLevelItemController : LevelItemController {
	
	/// <summary>
	/// Mirrors the LockState values carried in DSkyland; any other value falls to the default
	/// branches and changes nothing.
	/// </summary>
	public enum SkyLevelState {
		SLS_LOCKED = 0,
		SLS_UNLOCKED = 1,
		SLS_SUMMONED = 2
	}
	
	public GameObject door;
	public GameObject levelTitle;
	public GameObject magicStoneItem;
	public GameObject expBar;
	public Animator doorAnim;
	public TextMesh monsterName;
	public TextMesh ownMagicStoneNum;
	public TextMesh needMagicStoneNum;
	public TextMesh monsterLevel;
	public TextMesh expText;
	public tk2dSlicedSprite expBarSprite;
	
	public ISkyland levelSpec {get; private set;}
	public DSkyland levelData {get; private set;}
	
	private JsonData str;
	private GameObject monster;
	private SkylandController sceneRootCtrl;
	
	public override void initLevelItem(TBase levelData, Transform cameraTrans){
		this.levelData = levelData as DSkyland;
		levelSpec = FennoDexApplication.getSpecItem<ISkyland>(this.levelData.RefId);
		str = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		// Items are reused as the map scrolls, so a monster from an earlier init is destroyed
		// before a new one can be created.
		if(monster != null){
			DestroyImmediate(monster);
		}
		
		name = levelSpec.Id;
		refCameraTrans = cameraTrans;
		
		// Looked up once from the SkyRoot entry registered in SkylandController.Start and then
		// cached, so that scene must already have started.
		if(sceneRootCtrl == null){
			GameObject root = FennoDexApplication.Instance.Variables["SkyRoot"] as GameObject;
			sceneRootCtrl = root.GetComponent<SkylandController>();
		}
		
		switch((SkyLevelState)this.levelData.LockState){
		case SkyLevelState.SLS_LOCKED:
			doorAnim.Play("men-1");
			// Locked and unlocked levels both show the prop-3 count in the bag next to the spec's
			// MagicStone cost.
			magicStoneItem.SetActive(true);
			expBar.SetActive(false);
			ownMagicStoneNum.text = LuaUtil.getItemNumInBag("prop-3").ToString();
			needMagicStoneNum.text = levelSpec.MagicStone.ToString();
			break;
		case SkyLevelState.SLS_UNLOCKED:
			doorAnim.Play("men-2");
			magicStoneItem.SetActive(true);
			expBar.SetActive(false);
			ownMagicStoneNum.text = LuaUtil.getItemNumInBag("prop-3").ToString();
			needMagicStoneNum.text = levelSpec.MagicStone.ToString();
			break;
		case SkyLevelState.SLS_SUMMONED:
			doorAnim.Play("men-4");
			magicStoneItem.SetActive(false);
			expBar.SetActive(true);
			initMonster();
			monsterLevel.text = "LV" + this.levelData.Level.ToString();
			long curExp = this.levelData.Exp;
			long preExp = 0;
			// Progress is measured within the current level: the previous level's Exp2 is the
			// floor, this level's Exp2 is the ceiling, and level 1 starts at 0. For example, level
			// 3 with Exp 350, a level 2 Exp2 of 200 and a level 3 Exp2 of 500 gives
			// (350-200)/(500-200) = 0.5, which draws a half-width bar labelled "50%".
			if(this.levelData.Level > 1){
				preExp = FennoDexApplication.getSpecItem<ISkyExp>((this.levelData.Level - 1).ToString()).Exp2;
			}
			long totalExp = FennoDexApplication.getSpecItem<ISkyExp>(this.levelData.Level.ToString()).Exp2;
			Vector3 scale = Vector3.one;
			scale.x = (float)(curExp - preExp) / (float)(totalExp - preExp);
			expBarSprite.scale = scale;
			expText.text = ((int)(scale.x * 100)).ToString() + "%";
			break;
		default:
			break;
		}
		
		IMonster monsterInfo = FennoDexApplication.getSpecItem<IMonster>(levelSpec.MonsterId);
		monsterName.text = JsonUtil.getString (str, "ui.monster.name." + monsterInfo.Id);
		
		// Door and title start hidden; onReload shows them again.
		door.SetActive(false);
		levelTitle.SetActive(false);
	}
	
	private void initMonster(){
		
		IMonster monsterInfo = FennoDexApplication.getSpecItem<IMonster>(levelSpec.MonsterId);
		// Monsters with Volume 3 or more shrink the anchor to 0.8 on x and y.
		if(monsterInfo.Volume >= 3){
			monsterAnchor.localScale = new Vector3(0.8f, 0.8f, 0);
		}
		monster = Instantiate(monsterPrefab) as GameObject;
		LuaUtil.initGameObject(monster, monsterAnchor, levelSpec.Id);
		
		UIMonsterController controller = monster.GetComponent<UIMonsterController>();
		controller.refCameraTrans = refCameraTrans;
		controller.setData(monsterInfo);
		controller.setBaseAnimation("idle", 1.0f);
	}
	
	public override void onClick(){
		switch((SkyLevelState)levelData.LockState){
		case SkyLevelState.SLS_LOCKED:
			// A locked level pushes a Game.TaskGuide event carrying the spec's LevelId instead of
			// opening anything.
			GameEvent levelEvent = LuaUtil.createGameEvent("Game.TaskGuide");
			levelEvent.Param.Add("functionName", levelSpec.LevelId);
			EventManager.Instance.pushEvent(levelEvent, FennoDexApplication.Instance.gameObject);
			break;
		case SkyLevelState.SLS_UNLOCKED:
			// Stones are counted on the client before any request, so with too few prop-3 items
			// only an error dialog appears.
			if(LuaUtil.getItemNumInBag("prop-3") < levelSpec.MagicStone){
				UIManager.Instance.popErrorDlg("ui.confirmDlg.error.the number of magicstone is not enough");
				break;
			}
			DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			HttpRequest request = HttpRequest.createInstance (typeof(MSkyland));
			request.HandleMessage = handleHttpMessage;
			MSkyland message = request.RequestData as MSkyland;
			message.OpType = MSkylandConstants.OPEN_SKYLEVEL;
			message.SkylandId = levelData.Id_I;
			message.BagId = bag.Id_I;
			HttpTransport.Instance.post (request);
			UIManager.waiting.show();
			break;
		case SkyLevelState.SLS_SUMMONED:
			GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
			ge.Param.Add("uiName", "UISkyDetail");
			ge.Param.Add("bundleName", "Sky");
			// The level data is passed as the UI param, which UISkyDetailController.init reads
			// back as a DSkyland.
			ge.Param.Add("param", levelData);
			EventManager.Instance.pushEventAndExcute (ge, FennoDexApplication.Instance.gameObject);
			break;
		default:
			break;
		}
	}
	
	private void handleHttpMessage(IRequest req){
		MSkyland message = MessageUtil.getResponseData(req) as MSkyland;		
		// The returned level replaces this item's data, the stored SkyLevelList entry and the
		// scene controller's index, so later thumbnail refreshes show the opened state.
		if(message.ResSkyLevel != null){
			levelData = message.ResSkyLevel;
			K0Util.instance.updatePlayerData("SkyLevelList", message.ResSkyLevel);
			sceneRootCtrl.updateSkyLevelList(message.ResSkyLevel);
		}
		if(message.Award.PropList != null){
			K0Util.instance.updatePlayerDataList("PropList", message.Award.PropList);
			K0.Native.GameDataStatistics.onUse("prop-3", levelSpec.MagicStone);
		}
		
		// men-3 plays here instead of men-4; after it, the same within-level experience math as
		// initLevelItem fills the bar.
		doorAnim.Play("men-3");
		
		initMonster();
		monsterLevel.text = "LV" + this.levelData.Level.ToString();
		long curExp = this.levelData.Exp;
		long preExp = 0;
		if(this.levelData.Level > 1){
			preExp = FennoDexApplication.getSpecItem<ISkyExp>((this.levelData.Level - 1).ToString()).Exp2;
		}
		long totalExp = FennoDexApplication.getSpecItem<ISkyExp>(this.levelData.Level.ToString()).Exp2;
		Vector3 scale = Vector3.one;
		scale.x = (float)(curExp - preExp) / (float)(totalExp - preExp);
		expBarSprite.scale = scale;
		expText.text = ((int)(scale.x * 100)).ToString() + "%";
		
		UIManager.waiting.hide();
	}
	
	/// <summary>
	/// Shows door and title again and replays the door animation for the current state before
	/// marking the item loaded.
	/// </summary>
	protected override void onReload(){
		door.SetActive(true);
		levelTitle.SetActive(true);
		switch((SkyLevelState)levelData.LockState){
		case SkyLevelState.SLS_LOCKED:
			doorAnim.Play("men-1");
			break;
		case SkyLevelState.SLS_UNLOCKED:
			doorAnim.Play("men-2");
			break;
		case SkyLevelState.SLS_SUMMONED:
			doorAnim.Play("men-4");
			break;
		default:
			break;
		}
		Loaded = true;
	}

	protected override void onUnload(){
		door.SetActive(false);
		levelTitle.SetActive(false);
		Loaded = false;
	}
}
