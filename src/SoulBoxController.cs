/*
 * Drives one soul box model's Animator and, for an opening box, sends the request that claims the
 * chosen hero. A box gets its type through setBoxType. For a selecting box, selectBox plays the
 * selection animation and stores heroRefId under the shared "selectSoulhero" variable. For an
 * opening box, selectBox first hooks handleAnimationEvent to the AnimationEventListener and then
 * plays the open animation. When an event containing "over" arrives, the stored hero id is posted
 * as an MHotelOperation while the waiting mask shows, and handleMessage applies each award list
 * present. A selecting box must have stored a hero before an opening box's animation ends, or no
 * request is sent.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using FennoDex.Animation;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.UI;

public class SoulBoxController : FrameController
{
    public delegate  void CALLBACK(string e);
    /// <summary>
    /// 魂匣类型
    /// </summary>
    public enum boxType
    {
        /// <summary>
        /// These numbers are passed straight to playEffec as animation codes, so they must stay in
        /// step with its switch.
        /// </summary>
        BOXTYPE_SELECT = 1,
        BOXTYPE_OPEN = 2,
    };

    public Animator animator;

    public boxType curBoxType { get; private set; }
	public string heroRefId { get; set; }

	/// <summary>
	/// Every box begins in the idle animation as soon as Unity calls Start.
	/// </summary>
	void Start () {
        playIdle();
	}

    /// <summary>
    /// Sets the type of the box.
    /// </summary>
    /// <param name="type">Type.</param>
    public void setBoxType(int type) {
        // The cast has no range check, so a value other than 1 or 2 matches neither branch in
        // selectBox, and selectBox then does nothing.
        curBoxType = (boxType)type;
    }

    /// <summary>
    /// Plaies the effec.
    /// </summary>
    /// <param name="type">Type.</param>
    private void playEffec(int type) {
        string action = string.Empty;
        // Code 1 maps to the "xuanzhong" state, 2 to "dakai" and 3 to "daiji". Any other code
        // returns without touching the Animator.
        switch (type) {
            case 1:
                action = "xuanzhong";
                break;
            case 2:
                action = "dakai";
                break;
            case 3:
                action = "daiji";
                break;
            default:
                return;
        }
        animator.Play(action);
    }


    /// <summary>
    /// Selects the box.
    /// </summary>
    public void selectBox() {
        if (curBoxType == boxType.BOXTYPE_OPEN) {
            // The callback is assigned, not added, and this happens before playing so the
            // end-of-animation event reaches handleAnimationEvent.
            animator.GetComponent<AnimationEventListener>().callback = handleAnimationEvent;
            playEffec((int)curBoxType);
        } else if (curBoxType == boxType.BOXTYPE_SELECT) {
            playEffec((int)curBoxType);
            // This writes to the application-wide Variables, which UISoulBoxManagerController and
            // UISummonSoulBoxController read back.
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "selectSoulhero",heroRefId);
        }
    }

    public void playIdle() {
        playEffec(3);
    }

    /// <summary>
    /// 动画回调
    /// </summary>
    /// <param name="eve">Eve.</param>
    public void handleAnimationEvent(string eve) {
        // Nothing happens unless a hero id was stored earlier. The id is read from Variables
        // rather than heroRefId, because the opening box is created without a hero.
        if (eve.Contains("over") && FennoDexApplication.Instance.Variables.ContainsKey("selectSoulhero")) {
            string refId = (string)FennoDexApplication.Instance.Variables["selectSoulhero"];
            HttpRequest hr = HttpRequest.createInstance(typeof(MHotelOperation));
            hr.HandleMessage = handleMessage;
            MHotelOperation mo = hr.RequestData as MHotelOperation;
            mo.OpType = MHotelOperationConstants.SOUL_BOX;
            mo.CityId = HomeController.getCity(false).Id_I;
            mo.SoulBoxSelectHero = refId;
            HttpTransport.Instance.post(hr);
            // The mask shown here is hidden in handleMessage only after the response's awards are
            // applied.
            UIManager.waiting.show();
        }
    }

    private void handleMessage(IRequest req)
    {
        MHotelOperation mo = MessageUtil.getResponseData(req) as MHotelOperation;
    
        // Each award list is applied only when present. Note that BagHeroList is stored under the
        // "HeroBagList" key.
        if(mo.Award.EquipChipList != null) {
            K0Util.instance.updatePlayerDataList("EquipChipList", mo.Award.EquipChipList);
        }
        if (mo.Award.EquipList != null) {
            K0Util.instance.updatePlayerDataList("EquipList", mo.Award.EquipList);
        }
        if (mo.Award.GemList != null) {
            K0Util.instance.updatePlayerDataList("GemList", mo.Award.GemList);
        }
        if (mo.Award.MedicaList != null) {
            K0Util.instance.updatePlayerDataList("MedicaList", mo.Award.MedicaList);
        }
        if (mo.Award.PropList != null) {
            K0Util.instance.updatePlayerDataList("PropList", mo.Award.PropList);
        }
        if (mo.Award.HeroChipList != null) {
            K0Util.instance.updatePlayerDataList("HeroChipList", mo.Award.HeroChipList);
        }
        if (mo.Award.BagHeroList != null) {
            K0Util.instance.updatePlayerDataList("HeroBagList", mo.Award.BagHeroList);
        }
        if (mo.Award.BagProfile != null) {
            K0Util.instance.updatePlayerData(mo.Award.BagProfile);
        }
        if (mo.Award.PlayerProfile != null) {
            K0Util.instance.updatePlayerData(mo.Award.PlayerProfile);
        }
        if (mo.AwardIdList != null) {
            LuaUtil.collectAward(mo.AwardIdList.ToArray(),2);
        }
        // The waiting mask is hidden before checkMessageExtension runs on the same response.
        UIManager.waiting.hide();
        K0Util.instance.checkMessageExtension(mo);
    }
}
