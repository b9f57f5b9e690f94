/*
 * Guild member list. init requests the members of the guild passed in. handleMessage keeps the
 * list, sorts it by rank, records the local player's own entry as "DGuildMember" in the
 * application variables, and builds one row per member. OnEnable rebuilds the rows from the stored
 * list whenever the panel is shown again after that first load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using LitJson;

using FennoDex.Util;

using com.message.thrift.city;
using com.message.thrift.@global;
using com.model.thrift.game;

public class UIGuildMembersController : UIController
{
    public GameObject itemPrefab;
    public Transform gridTrans;

    public List<DGuildMember> memberList { get; set; }

    private DGuild guild;
    /// <summary>
    /// Set once the first response is handled, whether or not it carried a list; OnEnable does
    /// nothing before then.
    /// </summary>
    private bool isInited;

    public override void init(System.Object param) {
        guild = param as DGuild;

        HttpRequest request = HttpRequest.createInstance( typeof(MGuildOperation) );
        request.HandleMessage = handleMessage;

        MGuildOperation data = request.RequestData as MGuildOperation;
        data.OpType = MGuildOperationConstants.GET_MEMBER_LIST;
        data.GuildId = guild.Id_I;

        FennoDex.Network.Http.HttpTransport.Instance.post( request );
        FennoDex.UI.UIManager.waiting.show();
    }
    private void handleMessage( IRequest req ) {
        MGuildOperation resp = MessageUtil.getResponseData( req ) as MGuildOperation;
        if (resp.MemberList != null) {
            memberList = resp.MemberList;

            // Sorting before building the rows puts lower rank values first.
            memberList.Sort(memberComparer);

            DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
            foreach (DGuildMember each in memberList) {
                if (each.Id_I.Equals(profile.Id_I)) {
                    // Makes the local player's own member record available to the member info
                    // panel.
                    LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "DGuildMember", each);
                }

                GameObject go = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
                LuaUtil.initGameObject(go, gridTrans, null);
                UIGuildMemberItemController ctrl = go.GetComponent<UIGuildMemberItemController>();

                ctrl.uiRootCtrl = this;
                // member is assigned before InitItem because the row reads that property rather
                // than its parameter.
                ctrl.member = each;
                ctrl.InitItem(each);
            }

            gridTrans.GetComponent<UIGrid>().Reposition();
        }
        isInited = true;
        FennoDex.UI.UIManager.waiting.hide();
    }

    /// <summary>
    /// Orders by ascending Rank and treats equal ranks as equal, so ranks 3, 1, 2 sort to 1, 2, 3.
    /// List.Sort is unstable, so members with the same rank may come out in any order.
    /// </summary>
    private int memberComparer(DGuildMember left, DGuildMember right) {
        if (left.Rank == right.Rank) {
            return 0;
        }
        else if (left.Rank > right.Rank) {
            return 1;
        }
        return -1;
    }

    void OnEnable() {
        if (!isInited || memberList == null) return;

        // DestroyImmediate removes each child at once, so childCount drops on every pass and the
        // loop ends. A deferred Destroy would leave the count unchanged during this loop.
        while (gridTrans.childCount != 0) {
            UnityEngine.Object.DestroyImmediate(gridTrans.GetChild(0).gameObject);
        }

        memberList.Sort(memberComparer);
        foreach (DGuildMember each in memberList) {
            GameObject go = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
            LuaUtil.initGameObject(go, gridTrans, null);
            UIGuildMemberItemController ctrl = go.GetComponent<UIGuildMemberItemController>();

            ctrl.uiRootCtrl = this;
            ctrl.member = each;
            // null is passed because the row reads the member property set just above.
            ctrl.InitItem(null);
        }

        gridTrans.GetComponent<UIGrid>().Reposition();
    }
}
