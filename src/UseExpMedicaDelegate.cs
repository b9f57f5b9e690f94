/*
 * Lets the player feed experience items to the hero shown in the hero info panel, once per tap or
 * repeatedly while a button is held. onPress records the pressed state and the button, and loads
 * the player profile and bag from Variables. Update runs each frame and sends a use request on the
 * first pressed frame, then again whenever more than half a second has built up; a digit in the
 * button name picks the item. handleMessage stores the updated hero and item count, refreshes the
 * panel, and ends repeating once the hero reaches the player's level or a count label reads 1.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 使用经验果
/// </summary>
public class UseExpMedicaDelegate : UIDelegate
{

    public UIHeroInfoController ctrl;

    /// <summary>
    /// Shared by onPress, Update and handleMessage: onPress sets it, and Update or handleMessage
    /// clear it to stop repeating.
    /// </summary>
    private bool isPressed;
    private float pressedTime;
    private GameObject obj;
    /// <summary>
    /// Counts pressed frames since the last release; the value 1 marks the first pressed frame,
    /// which sends at once.
    /// </summary>
    private int sum;

    private DPlayerProfile player;
    private DBag bag;

    public void onPress(GameObject obj, bool isPressed)
    {
        this.isPressed = isPressed;
        this.obj = obj;

        // player and bag are reloaded on every press and every release, so Update and
        // handleMessage use the values from the last press event.
        player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;

    }


    private void Update()
    {
        if (isPressed)
        {

            sum = sum + 1;

            // Time builds up across pressed frames and goes back to 0 only after a request is
            // sent, so a hold sends on its first frame and then about every half second.
            pressedTime = pressedTime + Time.deltaTime;//获取按下的时间
            if (pressedTime > 0.5f || sum == 1)
            {

                HttpRequest request = HttpRequest.createInstance(typeof(MPropOperation));
                request.HandleMessage = handleMessage;
                MPropOperation propRequest = request.RequestData as MPropOperation;
                // A name containing 1 to 4 uses propTable index 0 to 3. A matched label reading 0
                // returns without sending and without resetting pressedTime, so the next pressed
                // frame tries again.
                if (obj.name.Contains("1"))
                {
                    if (ctrl.exp1.text.Equals("0"))
                        return;
                    else
                        propRequest.ResProp = ctrl.propTable[0];

                }
                if (obj.name.Contains("2"))
                {
                    if (ctrl.exp2.text.Equals("0"))
                        return;
                    else
                        propRequest.ResProp = ctrl.propTable[1];

                }
                if (obj.name.Contains("3"))
                {
                    if (ctrl.exp3.text.Equals("0"))
                        return;
                    else
                        propRequest.ResProp = ctrl.propTable[2];

                }
                if (obj.name.Contains("4"))
                {
                    if (ctrl.exp4.text.Equals("0"))
                        return;
                    else
                        propRequest.ResProp = ctrl.propTable[3];

                }
                propRequest.HeroId = ctrl.HeroData.Id_I;
                propRequest.OpType = MPropOperationConstants.USE_EXP_MEDICA;
                propRequest.BagId = bag.Id_I;
                pressedTime = 0.0f;
                HttpTransport.Instance.post(request);

                // Repeating stops after this send when the hero is at the player's level, or when
                // any of the four labels reads 1.
                if (ctrl.heroData.Level == player.Level)
                {
                    isPressed = false;
                    return;
                }
                if (ctrl.exp1.text.Equals("1") || ctrl.exp2.text.Equals("1") || ctrl.exp3.text.Equals("1") || ctrl.exp4.text.Equals("1"))
                {
                    isPressed = false;
                    return;
                }
            }

        }
        else
        {
            // Releasing resets the frame count so the next press sends on its first frame again;
            // pressedTime keeps its value.
            sum = 0;
        }

    }


    private void handleMessage(IRequest req)
    {

        MPropOperation upDate = MessageUtil.getResponseData(req) as MPropOperation;

        // The hero and prop records go to player data before the panel is refreshed.
        K0Util.instance.updatePlayerData("HeroList", upDate.ResHero);

        // A count of zero or less removes the item from PropList; otherwise its stored entry is
        // updated.
        if (upDate.ResProp.PropNum <= 0)
        {
            K0Util.instance.removePlayerData("PropList", upDate.ResProp);
        }
        else
        {
            K0Util.instance.updatePlayerData("PropList", upDate.ResProp);
        }

        // 统计
        K0.Native.GameDataStatistics.onUse(upDate.ResProp.RefId, 1);

        ctrl.isShengji = true;
        ctrl.initHeroLevelAndExp(upDate.ResHero,ctrl.heroData);
        // tempHero keeps the hero shown before this response so a level-up can be detected below;
        // for example level 9 before and 10 after calls refreshAttribute.
        DHero tempHero = ctrl.heroData;
        ctrl.heroData = upDate.ResHero;
        ctrl.tempData = upDate.ResHero;
        // Reaching the player's level stops further sends from a held button.
        if (upDate.ResHero.Level == player.Level)
        {
            isPressed = false;
        }
        ctrl.isLerp = true;
        ctrl.isClickLeftAndRight = false;
        ctrl.expMedicaNum();
        if (upDate.ResHero.Level > tempHero.Level)
        {
            ctrl.refreshAttribute();
        }
        ctrl.updateEquip();

        K0Util.instance.checkMessageExtension(upDate);

        // The same stop rule as in Update, checked again after the panel refresh.
        if (ctrl.exp1.text.Equals("1") || ctrl.exp2.text.Equals("1") || ctrl.exp3.text.Equals("1") || ctrl.exp4.text.Equals("1"))
        {
            isPressed = false;
            return;
        }

    }
}
