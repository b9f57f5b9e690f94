/*
 * Drives the world map overlay for the chapter layer and difficulty held by worldCtrl. Start shows
 * the matching difficulty title, fills the chapter and level labels, requests a profile update,
 * draws the power bar and asks the server for the friend list. handleMessage groups friends by
 * their recorded level ids on the current layer. setFriendProgress then places one marker per
 * level of the current difficulty at that level's anchor. worldCtrl must be assigned before Start
 * runs, and only switchDifficulty checks it for null.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.UI;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using LitJson;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.Network.Http;
using com.model.bean.game.spec;

/// <summary>
/// 世界地图UI控制
/// </summary>
public class UIWorldController : UIController
{
    /// <summary>
    /// 难度图标
    /// </summary>
	public GameObject[] difficulityTitles;
    /// <summary>
    /// 当前章节
    /// </summary>
    public UILabel whichChapter;
    /// <summary>
    /// 章节名字
    /// </summary>
    public UILabel chapterTitle;
    /// <summary>
    /// 各难度toggles
    /// </summary>
    public UIToggle[] toggles;
    /// <summary>
    /// 最大智力
    /// </summary>
    public UILabel maxPower;
    /// <summary>
    /// 当前智力
    /// </summary>
    public UILabel curPower;
    /// <summary>
    /// 回复智力倒计时
    /// </summary>
    public UILabel daojishi;
    /// <summary>
    /// 当前智力进度
    /// </summary>
    public UISlider powerBar;
    /// <summary>
    /// 挑战进度预制
    /// </summary>
    public GameObject friendProgressPrefab;
    /// <summary>
    /// 挑战进度容器
    /// </summary>
    public Transform friendProgressParent;
    /// <summary>
    /// 等级号
    /// </summary>
    public UILabel levelNumText;
    /// <summary>
    /// 玩家属性数据
    /// </summary>
    /// <value>The player data.</value>
	public DPlayerProfile playerData{get;set;}

    /// <summary>
    /// 玩家信息
    /// </summary>
    public IPlayer playerInfo { get; set; }

    /// <summary>
    /// 等级编号
    /// </summary>
    /// <value>The level number.</value>
	public int levelNum{get;set;}

    /// <summary>
    /// 世界地图控制器
    /// </summary>
    /// <value>The world ctrl.</value>
	public WorldController worldCtrl{get;set;}


    /// <summary>
    /// 当前岛屿挑战进度映射表
    /// </summary>
    private Dictionary<string,List<DFriend>> friendProgressList = new Dictionary<string, List<DFriend>>();

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start()
    {
        //初始化难度标题
        for (int i = 0; i < difficulityTitles.Length; i++ )
        {
            // Titles are indexed from zero and difficulties from one, so title i shows only when i
            // + 1 equals curDifficulty.
            if (i + 1 ==
            worldCtrl.curDifficulty)
            {
                difficulityTitles[i].SetActive(true);
            }
            else
            {
                difficulityTitles[i].SetActive(false);
            }
        }

        int layer = worldCtrl.curLayer;

        //初始化章节名
        JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;
        // The label's current text is the format pattern, filled with the layer. Because the
        // pattern is overwritten, Start must fill it only once per instance.
        whichChapter.text = JsonUtil.getString(null,whichChapter.text,new object[]{layer});
        chapterTitle.text = JsonUtil.getString(jd, "ui.chapter.name." + "chapter-" + layer.ToString());

        //初始化岛长级别
        string originLevelNumText = levelNumText.text;

        // The level label works the same way, with its original text used as the pattern for
        // levelNum.
        levelNumText.text = JsonUtil.getString(null,originLevelNumText,new object[]{levelNum});

        //更新玩家数据
        GameEvent ge = LuaUtil.createGameEvent("Game.UpdateProfile");
        LuaUtil.setGameEventParam(ge, "delay", "0");
        EventManager.Instance.pushEvent(ge, gameObject);

        setPower();

        getFriendList();
	}


    /// <summary>
    /// Sets the power.
    /// </summary>
    public void setPower(){
        // The profile is re-read from Variables on each call, so the bar follows the latest
        // update. The maximum comes from the IPlayer spec keyed by the player's level as a string.
        playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        playerInfo = FennoDexApplication.getSpecItem<IPlayer>(playerData.Level + "");
        maxPower.text = playerInfo.Power.ToString ();
        curPower.text = playerData.CurPower.ToString ();
        // Float division gives the fill fraction, so 30 of 60 gives 0.5.
        powerBar.value = (float)playerData.CurPower / (float)playerInfo.Power;
    }


    /// <summary>
    /// Switchs the difficulty.
    /// </summary>
	public void switchDifficulty()
    {
        if (worldCtrl == null)
        {
            return;
        }
		int value = 0;
        // The last active toggle wins, and value stays 0 when none is on. Its index plus one gives
        // the difficulty.
        for (int i = 0; i < toggles.Length; i++)
        {
            UIToggle toggle = toggles[i];
            if (toggle.value)
            {
                value = i + 1;
            }
        }
		worldCtrl.switchDifficulty(value);
	}

    /// <summary>
    /// 拉取好友列表
    /// </summary>
    private void getFriendList() {
        HttpRequest request = HttpRequest.createInstance(typeof(MSocialOperation));
        request.HandleMessage = handleMessage;
        MSocialOperation message = request.RequestData as MSocialOperation;
        // Only the operation type is set on the request, and the reply arrives in handleMessage.
        message.OpType = MSocialOperationConstants.UPDATE_FRIENDLIST;
        HttpTransport.Instance.post(request);
    }

     /// <summary>
    /// 响应消息
    /// </summary>
    /// <param name="req">Req.</param>
    private void handleMessage(IRequest req)
    {
        MSocialOperation ms = MessageUtil.getResponseData(req) as MSocialOperation;
        if (ms.FriendList != null) {
            foreach (DFriend friend in ms.FriendList) {
                for (int i = 1; i <= 3; i++) {
                    // Entries 1 to 3 of LevelRecord are read. An empty string or the literal
                    // "null" means no record for that entry.
                    if (friend.LevelRecord != null) {
                        string levelId = friend.LevelRecord[i];
                        if (levelId.Equals(string.Empty) || levelId.Equals("null")) continue;
                        ILevel iLevel = FennoDexApplication.getSpecItem<ILevel>(levelId);
                        // Only levels on the current layer are kept, and a friend is added once
                        // for each matching entry.
                        if (iLevel.Layer == worldCtrl.curLayer) {
                            if(!friendProgressList.ContainsKey(levelId)) {
                                friendProgressList.Add(levelId,new List<DFriend>());
                            }
                            friendProgressList[levelId].Add(friend);
                        }
                    }
                }
            }
            // Markers are drawn only when the response carries a friend list.
            setFriendProgress();
        }
    }

    /// <summary>
    /// 设置好友进度
    /// </summary>
    private void setFriendProgress() {
        // Old markers are removed first. Destroy is deferred to the end of the frame, so
        // childCount and GetChild stay stable during this loop.
        for (int i = 0; i < friendProgressParent.childCount; i++) {
            Destroy(friendProgressParent.GetChild(i).gameObject);
        }
        foreach (string key in friendProgressList.Keys) {
            ILevel level = FennoDexApplication.getSpecItem<ILevel>(key);
            // Levels of another difficulty stay in the map but get no marker.
            if(level.Difficulty != worldCtrl.curDifficulty) continue;
            List<DFriend> friendList = friendProgressList[key];
            // The anchor is the child of levelAnchor named after the level's Idx. The marker gets
            // its friends, that anchor and the scene camera before InitItem.
            Transform anchor = worldCtrl.levelAnchor.FindChild(level.Idx.ToString());
            GameObject progress = Instantiate(friendProgressPrefab) as GameObject;
            progress.initGameObject(friendProgressParent,level.Id);
            UIFriendProgressController fpCtrl = progress.GetComponent<UIFriendProgressController>();
            fpCtrl.friendList = friendList;
            fpCtrl.levelTrans = anchor;
            fpCtrl.sceneCamera = worldCtrl.cameraInst.unityCamera;
            fpCtrl.InitItem(null);
        }
    }

}
