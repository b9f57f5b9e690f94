/*
 * Loads a guild's applicant list. init posts a request for the applicants of the guild passed in
 * and shows the waiting indicator. handleMessage adds one item row per applicant under gridTrans,
 * lays out the grid and hides the indicator.
 */
using System;
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using LitJson;

using FennoDex.Util;

using com.message.thrift.city;
using com.message.thrift.@global;
using com.model.thrift.game;

public class UIGuildApplicantsController : UIController
{
    public GameObject itemPrefab;
    public Transform gridTrans;

    private DGuild guild;

    public override void init(System.Object param) {
        guild = param as DGuild;

        HttpRequest request = HttpRequest.createInstance( typeof(MGuildOperation) );
        request.HandleMessage = handleMessage;

        MGuildOperation data = request.RequestData as MGuildOperation;
        data.OpType = MGuildOperationConstants.GET_APPLICANT_LIST;
        data.GuildId = guild.Id_I;

        FennoDex.Network.Http.HttpTransport.Instance.post( request );
        FennoDex.UI.UIManager.waiting.show();
    }
    private void handleMessage( IRequest req ) {
        MGuildOperation resp = MessageUtil.getResponseData( req ) as MGuildOperation;

        // With no list in the response no rows are added, but the waiting indicator is still
        // hidden.
        if (resp.ApplicantList != null) {
            foreach (DGuildMember each in resp.ApplicantList) {

                GameObject go = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
                // Rows are appended to the grid's existing children; nothing is removed first.
                LuaUtil.initGameObject(go, gridTrans, null);
                UIItemController ctrl = go.GetComponent<UIItemController>();
                ctrl.InitItem(each);
            }

            // Reposition runs once, after all rows exist, so the grid is laid out a single time.
            gridTrans.GetComponent<UIGrid>().Reposition();
        }

        FennoDex.UI.UIManager.waiting.hide();
    }
}
