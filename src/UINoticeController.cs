/*
 * Runs a scrolling announcement ticker. StartNotice posts an MNotice request, and each accepted
 * response adds new notices to a queue and schedules the next request five seconds later, so
 * polling repeats until it is stopped or restarted. pollGeneration ties every response to the run
 * that sent it, and a response from an older run is dropped without queuing or rescheduling. show
 * puts the head of the queue on screen, and onFinish moves to the next notice or hides the ticker
 * once the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using LitJson;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Util;
using FennoDex.Action;

using FennoDex.Application;

using com.model.thrift.game;
using com.model.bean.game.spec;

// 公告控制器
public class UINoticeController : MonoBehaviour {
  public GameObject noticeObj;
  public UILabel noticeText;
  public TweenPosition tween;
  private bool isShowing = false;
  private JsonData str;
  private ActionProcessor processor;
  private Transform actionAnchor;
  private AbstractAction getNoticeAction = null;
  private int pollGeneration = 0;

  private static UINoticeController _instance;
  public static UINoticeController instance {
    get {
      return _instance;
    }
  }
  /// <summary>
  /// Pending notices in display order; while isShowing is true, the first one is on screen.
  /// </summary>
  private LinkedList<DNotice> noticeList = new LinkedList<DNotice>();

  private void Awake()
  {
    _instance = this;
  }

  /**
   * 公告类型
   */
  public enum NoticeType {
    /// <summary>
    /// getNoticeContent casts DNotice.Type to these values, and any other value produces empty
    /// text.
    /// </summary>
    NT_GM_NOTICE  = 0,
    NT_HERO_QUALITY = 100,
  }
	// Use this for initialization
	void Start () {
    noticeObj.SetActive(false);
    processor = FennoDexApplication.Instance.gameObject.GetComponent<ActionProcessor>();
    // Timed callbacks need the ActionProcessor and the Actions child of the application object.
    actionAnchor = FennoDexApplication.Instance.transform.FindChild("Actions");
	}

  /**
   * 强制隐藏公告
   */
  public void stopNotice() {
    // A response still in flight is discarded; the ticker is hidden once a poll has been scheduled.
    pollGeneration++;
    if (getNoticeAction != null) {
      getNoticeAction.reset();
      hide();
    }
  }

  public void StartNotice() {
    if (getNoticeAction != null) {
      getNoticeAction.reset();
      hide();
    }
    // Incremented after the reset so that the new request is the only one whose reply is handled.
    pollGeneration++;
    postNoticeRequest();
  }

  private void postNoticeRequest() {
    // Captured per request; the delegate compares it with the current value when the reply
    // arrives.
    int generation = pollGeneration;
    HttpRequest request = HttpRequest.createInstance(typeof(MNotice));
    request.HandleMessage = delegate(IRequest req) {
      if (generation == pollGeneration) {
        handleMessage(req);
      }
    };
    HttpTransport.Instance.post(request);
  }

  private void handleMessage(IRequest req) {
    MNotice res = MessageUtil.getResponseData(req) as MNotice;
    if (res.ResNoticeList != null) {
      // Sorted oldest first by TimeStamp, so within one reply older notices queue ahead of newer
      // ones.
      res.ResNoticeList.Sort(delegate(DNotice left, DNotice right) {
        return left.TimeStamp.CompareTo(right.TimeStamp);
      });
      foreach (DNotice notice in res.ResNoticeList) {
        // Duplicates are judged by Id_I only against notices still queued, so a notice already
        // shown and removed can be queued again.
        if (!containNotice(notice)) {
          noticeList.AddLast(notice);
        }
      }
    }

    // A ticker that is already running picks up new entries through onFinish.
    if (noticeList.Count != 0 && !isShowing) {
      show();
    }

    // Stored so that StartNotice and stopNotice can reset the pending call.
    getNoticeAction = LuaUtil.timingCallBack(processor, actionAnchor, 
                        5f, "Game.getNoticeList",
                        delegate() {
        postNoticeRequest();
      });
  }
  
  private bool containNotice(DNotice notice) {
    foreach (DNotice first in noticeList) {
      if (first.Id_I.Equals(notice.Id_I)) {
        return true;
      }
    }
    return false;
  }
  
  private void show() {
    noticeObj.SetActive(true);
    noticeText.text = getNoticeContent(noticeList.First.Value);
    tween.PlayForward();
    isShowing = true;
  }
  
  private void hide() {
    tween.ResetToBeginning();
    noticeObj.SetActive(false);
    isShowing = false;
  }
  
  /// <summary>
  /// Expects a non-empty queue, because LinkedList.RemoveFirst throws on an empty list.
  /// </summary>
  public void onFinish() {
    noticeList.RemoveFirst();
    if (noticeList.Count == 0) {
      hide();
    }else {
      tween.ResetToBeginning();
      noticeText.text = getNoticeContent(noticeList.First.Value);
      tween.PlayForward();
    }
  }

  private string getNoticeContent(DNotice notice) {
    if (str == null) {
      str = FennoDexApplication.Instance.Config["string"] as JsonData;
    }
    
    string noticeStr = string.Empty;
    string[] filter = null;
    switch ((NoticeType)notice.Type) {
    case NoticeType.NT_GM_NOTICE:
      noticeStr = notice.Content;
      break;
    case NoticeType.NT_HERO_QUALITY:
      IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(notice.Content);
      string heroName = JsonUtil.getString(str, "ui.hero.name." + notice.Content);
      string noticeNamePath = "ui.notice.hero_quality." + notice.Type.ToString();
      // Quality 1, and any value outside 2 to 4, keeps the first colour.
      string color = LuaUtil.colorToString(K0Util.HERO_QUALITY_1_COLOR);
      if (heroSpec.Quality == 2) {
        color = LuaUtil.colorToString(K0Util.HERO_QUALITY_2_COLOR);
      }else if (heroSpec.Quality == 3) {
        color = LuaUtil.colorToString(K0Util.HERO_QUALITY_3_COLOR);
      }else if (heroSpec.Quality == 4) {
        color = LuaUtil.colorToString(K0Util.HERO_QUALITY_4_COLOR);
      }
      // The template is keyed by type, e.g. ui.notice.hero_quality.100, and filled with the
      // nickname, the colour and the hero name.
      noticeStr = JsonUtil.getString(str, noticeNamePath,new object[]{notice.PlayerNickName, color, heroName});
      break;
    }
    return noticeStr;
  }
}
