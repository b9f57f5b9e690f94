/*
 * Applies a battle consumable from one of two slots to the whole team and tells the server it was
 * used. onClick acts only when the tapped object is named medica1 or medica2 and that slot holds
 * data. It looks up the item's spec by RefId, plays an effect on every team member and, depending
 * on the spec's Type, changes a battle property, calls fuhuo or inserts a skill bubble; then it
 * posts a USE_MEDICA request. handleHttpMessage uses the slot name to update or clear that slot's
 * widgets, its Variables entry and, when none remain, its MedicaList entry.
 */
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 战斗场景使用辽气丹净化术
/// </summary>
public class UseMedicaDelegate : UIDelegate
{
    /// <summary>
    /// Battle UI holding both slots' data and their count and icon widgets; read by both onClick
    /// and handleHttpMessage.
    /// </summary>
    public UIBattleController ctrl;
    public DMedica data;
    /// <summary>
    /// Slot name of the last tap; the response callback restores it before handleHttpMessage reads
    /// it.
    /// </summary>
    public string name;
    override public void onClick(GameObject obj)
    {
        GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        BattleController b = battleRoot.GetComponent<BattleController>();

        // Recorded on every tap, including taps that return without sending.
        name = obj.name;
        if (obj.name.Equals("medica1") && ctrl.medicaData1 != null)
        { //辽气丹
            data = ctrl.medicaData1;

            string specId = ctrl.medicaData1.RefId;
            // The spec's Type decides what happens to each member: 1 raises CURRENT_HP by Vault, 2
            // raises property 4 by Vault, 3 to 5 only play their effect, 6 calls fuhuo, and any
            // other Type leaves the team unchanged.
            IMedica im = FennoDexApplication.getSpecItem<IMedica>(specId);
            foreach (var item in b.teamList)
            {
                if (im.Type == 1)
                {
                    // Slot one passes ae-2 as the second effect argument; slot two passes ae-3.
                    item.medicaEffect("Medicine-huixue","ae-2");
                    item.modifyBattleProperty((int)GameConstant.BattleProperty.CURRENT_HP, (float)im.Vault, false);

                }
                else if (im.Type == 2)
                {
                    item.medicaEffect("Medicine-huilan", "ae-2");
                    item.modifyBattleProperty(4, (float)im.Vault, false);

                }
                else if (im.Type == 3)
                {
                    item.medicaEffect("Medicine-zhanshi", "ae-2");
                }
                else if (im.Type == 4)
                {
                    item.medicaEffect("Medicine-fashi", "ae-2");
                }
                else if (im.Type == 5)
                {
                    item.medicaEffect("Medicine-mushi", "ae-2");
                }
                else if (im.Type == 6)
                {
                    item.fuhuo();
                }
            }

            // Types 3 to 5 also call insertBubble with 10 as the second argument, which requires
            // the battle controller to be a BattleWithSkillBubbleController; in slot one the first
            // argument is 0, 1 or 2 for Type 3, 4 or 5.
            if (im.Type > 2 && im.Type < 6)
            {
                if (im.Type == 3)
                {
                    BattleWithSkillBubbleController b1 = b as BattleWithSkillBubbleController;
                    b1.insertBubble(0, 10);
                }
                else if (im.Type == 4)
                {
                    BattleWithSkillBubbleController b2 = b as BattleWithSkillBubbleController;
                    b2.insertBubble(1, 10);
                }
                else if (im.Type == 5)
                {
                    BattleWithSkillBubbleController b3 = b as BattleWithSkillBubbleController;
                    b3.insertBubble(2, 10);
                }
            }

        }
        else if (obj.name.Equals("medica2") && ctrl.medicaData2 != null)
        { //净心丸
            data = ctrl.medicaData2;

            string specId = ctrl.medicaData2.RefId;
            IMedica im = FennoDexApplication.getSpecItem<IMedica>(specId);
            foreach (var item in b.teamList)
            {
                if (im.Type == 1)
                {
                    item.medicaEffect("Medicine-huixue", "ae-3");
                    item.modifyBattleProperty((int)GameConstant.BattleProperty.CURRENT_HP, (float)im.Vault, false);
                }
                else if (im.Type == 2)
                {
                    item.medicaEffect("Medicine-huilan", "ae-3");
                    item.modifyBattleProperty(4, (float)im.Vault, false);
                }
                else if (im.Type == 3)
                {
                    item.medicaEffect("Medicine-zhanshi", "ae-3");
                }
                else if (im.Type == 4)
                {
                    item.medicaEffect("Medicine-fashi", "ae-3");
                }
                else if (im.Type == 5)
                {
                    item.medicaEffect("Medicine-mushi", "ae-3");
                }
                else if (im.Type == 6)
                {
                    item.fuhuo();
                }
            }
            // Slot two follows the same rule with each first argument one higher, for example Type
            // 3 passes 1 here and 0 in slot one.
            if (im.Type > 2 && im.Type < 6)
            {
                UnityEngine.GameObject bubble = UnityEngine.Object.Instantiate(b.bubblePrefab) as UnityEngine.GameObject;

                if (im.Type == 3)
                {
                    BattleWithSkillBubbleController b1 = b as BattleWithSkillBubbleController;
                    b1.insertBubble(1, 10);
                }
                else if (im.Type == 4)
                {
                    BattleWithSkillBubbleController b1 = b as BattleWithSkillBubbleController;
                    b1.insertBubble(2, 10);
                }
                else if (im.Type == 5)
                {
                    BattleWithSkillBubbleController b1 = b as BattleWithSkillBubbleController;
                    b1.insertBubble(3, 10);
                }
            }
        }
        else
        {
            // An unknown name or an empty slot returns before any request is built, so nothing is
            // sent.
            return;
        }
        HttpRequest request = HttpRequest.createInstance(typeof(MMedicaOperation));
        // The slot name is copied into the closure. If medica1 is tapped and then medica2 before
        // the first reply arrives, the first reply still updates slot one.
        string slotName = name;
        request.HandleMessage = (IRequest r) => { name = slotName; handleHttpMessage(r); };
        MMedicaOperation messageRequest = request.RequestData as MMedicaOperation;

        messageRequest.OpType = MMedicaOperationConstants.USE_MEDICA;
        // data was set by the matching branch above, so the request names the medica in the tapped
        // slot.
        messageRequest.MedicaId = data.Id_I;
        messageRequest.BagId = bag.Id_I;
        HttpTransport.Instance.post(request);

    }


    private void handleHttpMessage(IRequest req)
    {
        MMedicaOperation upDate = MessageUtil.getResponseData(req) as MMedicaOperation;

        // Any name other than medica1 is handled as the second slot.
        if (name.Equals("medica1"))
        {
            // A count of 0 hides both widgets and clears the slot's data so later taps return
            // early; it also removes the slot's Variables entry and its MedicaList player data.
            // Otherwise the slot keeps the returned medica and shows the new count.
            if (upDate.MedicaNum == 0)
            {
                ctrl.medica1L.gameObject.SetActive(false);
                ctrl.medica1S.gameObject.SetActive(false);
                ctrl.medicaData1 = null;
                FennoDexApplication.Instance.Variables.Remove("medica1");
                K0Util.instance.removePlayerData("MedicaList", upDate.ResMedica);
            }
            else
            {
                FennoDexApplication.Instance.Variables["medica1"] = upDate.ResMedica;
                ctrl.medica1L.text = upDate.MedicaNum.ToString();
            }
        }
        else
        {
            if (upDate.MedicaNum == 0)
            {
                ctrl.medica2L.gameObject.SetActive(false);
                ctrl.medica2S.gameObject.SetActive(false);
                ctrl.medicaData2 = null;
                FennoDexApplication.Instance.Variables.Remove("medica2");
                K0Util.instance.removePlayerData("MedicaList", upDate.ResMedica);
            }
            else
            {
                FennoDexApplication.Instance.Variables["medica2"] = upDate.ResMedica;
                ctrl.medica2L.text = upDate.MedicaNum.ToString();
            }
        }

        // 统计
        K0.Native.GameDataStatistics.onUse(upDate.ResMedica.RefId, 1);

        K0Util.instance.checkMessageExtension(upDate);

    }


}
