/*
 * Main king competition screen, plus a frame action that counts down the player's competition
 * time. The screen controller is a lazily created singleton. init must run before other calls
 * because it loads the string config that refreshInfo uses. It then fills the attempts and
 * resource labels and builds three opponent items; when "RandEnemyKings" is present, it fills them
 * and plays "king-3Animation". Animation events reach animationCallback through
 * handleAnimationEvent. KingFightTimingAction polls the player's DKingdom each frame and restores
 * UIKingEnemyInfo's challenge buttons when the time is up.
 */
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using System.Collections.Generic;
using com.model.thrift.game;
using com.message.thrift.city;
using UnityEngine;

public class UIKingSceneController : UIController
{
    /// <summary>
    /// Set only by the Instance getter, which creates the screen on first use.
    /// </summary>
    private static UIKingSceneController _instance = null;

    public delegate void CALLBACK(string e);

    public Object enemyItemObj;
    public GameObject reStar;
    public GameObject star;
    public GameObject stop;
    public Transform[] enemyTrans;
    public UILabel times;
    public UILabel kingRes;
    public UILabel timeL;


    private LitJson.JsonData str;

    //动画播放一轮之后，回调执行
    public CALLBACK animationCallback { get; set; }

    public Animator animator;
    public string curState { get; set; }

    public List<UIKingEnemy> uiEnemyList = new List<UIKingEnemy>();

    public bool matching { get; set; }


    /// <summary>
    /// The first access loads "UIKingScene.prefab" from the "KingScene" bundle, attaches it under
    /// the main UI attach point and keeps its controller; later accesses return the same one.
    /// </summary>
    public static UIKingSceneController Instance
    {
        get
        {
            if (_instance == null)
            {
                Transform transform = UIManager.Instance.uiMainAttach;
                Object prefab = ResourceManager.Instance.loadFromBundle("KingScene", "UIKingScene.prefab");
                GameObject obj = Instantiate(prefab) as GameObject;
                LuaUtil.initGameObject(obj, transform, "UIKingScene");
                _instance = obj.GetComponent<UIKingSceneController>();
            }
            return _instance;
        }
    }

    void Start()
    {


	}

	public void init()
	{
		 str = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
		curState = "star";
		
        refreshInfo();
		createEnemyItem();
		enterJudgeState();
    }

    public void refreshInfo()
    {
        // Wiring the listener here sends every animation event through handleAnimationEvent.
        animator.GetComponent<AnimationEventListener>().callback = handleAnimationEvent;
        DKingdom kd = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // The attempts text is formatted from the "ui.kings.lefttime" string with the remaining
        // competition count.
        times.text = JsonUtil.getString(str, "ui.kings.lefttime", kd.KingCompetitionNum);
        kingRes.text = profile.KingdomRes.ToString();

    }


    //创建三个敌人的ui item
    void createEnemyItem()
    {
        uiEnemyList.Clear();
        for (int i = 0; i < 3; i++)
        {
            GameObject emenyItem;
            // Existing items are reused, so calling init again does not stack duplicates under the
            // slots.
            if (enemyTrans[i].childCount == 0)
            {
                emenyItem = Instantiate(enemyItemObj) as GameObject;
                LuaUtil.initGameObject(emenyItem, enemyTrans[i], null);
            }
            else
            {
                emenyItem = enemyTrans[i].GetChild(0).gameObject;
            }
            UIKingEnemy kingEnemyCtrl = emenyItem.GetComponent<UIKingEnemy>();
            // diff is set to "1", "2" and "3" in slot order.
            kingEnemyCtrl.diff = (i + 1).ToString();
            uiEnemyList.Add(kingEnemyCtrl);
        }
    }

    /// <summary>
    /// 判断进入了某个状态
    /// </summary>
    void enterJudgeState()
    {
        if (FennoDexApplication.Instance.Variables.ContainsKey("RandEnemyKings"))
        {
            List<DKingdom> kingDataList = FennoDexApplication.Instance.Variables["RandEnemyKings"] as List<DKingdom>;
            
            setEnemyInfo(kingDataList);
            playAnimation("king-3Animation");
        }
    }

    public void uiKingSceneItemState(bool j)
    {
        for (int i = 0; i < uiEnemyList.Count; i++)
        {
            uiEnemyList[i].effect.SetActive(j);
        }
    }

    /// <summary>
    /// 控制台开始设置信息
    /// </summary>
    public void setEnemyInfo(List<DKingdom> enemyList)
    {
        // Opponents are shown only when the list length matches the item count, which is three
        // after createEnemyItem; any other length hides every item.
        if (uiEnemyList.Count == enemyList.Count)
        {
            for (int i = 0; i < uiEnemyList.Count; i++)
            {
                uiEnemyList[i].setInfo(enemyList[i]);
               
                uiEnemyList[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < uiEnemyList.Count; i++)
            {
                uiEnemyList[i].gameObject.SetActive(false);
            }
        }
    }

    //元宝兑换
    public void exchange()
    {
        //将游戏场景控件传给兑换任务
        GameObject go = FennoDexApplication.Instance.Variables["KingSceneRoot"] as GameObject;

        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIShop-2");
        e.Param.Add("bundleName", "Global");
        e.Param.Add("param", "King");
        EventManager.Instance.pushEvent(e, go);
    }

    public void changeState(string name)
    {
        // All three state objects are hidden first. "star" shows star and "wait" shows reStar. Any
        // other name is logged and leaves all hidden with curState unchanged.
        star.SetActive(false);
        reStar.SetActive(false);
        stop.SetActive(false);
        if (name.Equals("star"))
        {
            star.SetActive(true);
            curState = "star";
        }
        else if (name.Equals("wait"))
        {
            reStar.SetActive(true);
            curState = "wait";
        }
        else
        {
            Logger.e("UIKingScene have no this " + name+ "state");
        }
    }

    public void buyNum()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MVipOperation));
        req.HandleMessage = handleHttpMessage;
        MVipOperation obj = req.RequestData as MVipOperation;
        obj.OpType = MVipOperationConstants.BUY_KINGDOM;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    void handleHttpMessage(IRequest req)
    {
        MVipOperation objRes = MessageUtil.getResponseData(req) as MVipOperation;
        // Without VIP data nothing is updated, but the extension check and hiding the waiting
        // indicator still run.
        if (objRes.ResVipData != null)
        {
            K0Util.instance.updatePlayerData(objRes.ResVipData);
            K0Util.instance.updatePlayerData(objRes.ResPlayerProfile);
            // This writes only the bare ChallengeNum, not the formatted text used by refreshInfo.
            times.text=objRes.ResKingdom.ChallengeNum.ToString();
        }
        K0Util.instance.checkMessageExtension(objRes);
        
        UIManager.waiting.hide();
    }

    //以界面或场景为单位统一管理动画
    public void playAnimation(string name)
    {
        animator.Play(name);
    }
    public void handleAnimationEvent(string eve)
    {
        // Events arriving before a callback is assigned are dropped.
        if (animationCallback != null)
        {
            animationCallback(eve);
        }
    }
}


/// <summary>
/// kingObject must carry a UIKingEnemyInfo, which is fetched on the first running frame.
/// </summary>
public class KingFightTimingAction : FrameAction
{
    public UILabel text;
    public GameObject kingObject;
    private UIKingEnemyInfo enemyInfoCtrl;

    /// <summary>
    /// Swaps the challenge buttons back to button 0 and marks the action finished.
    /// </summary>
    private void onFinish()
    {
        enemyInfoCtrl.KingCompetitionButton[1].gameObject.SetActive(false);
        enemyInfoCtrl.KingCompetitionButton[0].gameObject.SetActive(true);
        finished = true;
    }

    void Update()
    {
        // Once finished, or while paused, the frame does nothing.
        if (Finished || isPaused)
        {
            return;
        }
        if (enemyInfoCtrl == null)
        {
            enemyInfoCtrl = kingObject.GetComponent<UIKingEnemyInfo>();
        }
        DKingdom dk = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        // A time of zero, or one at or before the global time, ends the countdown; otherwise the
        // label shows the string made from the target time.
        if (dk.KingCompetitionTime != 0)
        {
            if (dk.KingCompetitionTime <= FennoDexApplication.Instance.getGlobalTime())
            {
                onFinish();
            }
            else
            {
                string _text = LuaUtil.getTimeString(dk.KingCompetitionTime);
                text.text = _text;
            }
        }
        else
        {
            onFinish();
        }
    }
}
