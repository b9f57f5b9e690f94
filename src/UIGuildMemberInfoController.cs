/*
 * Member info panel that shows a guild member's name and level and enables only the actions the
 * local player's rank allows on that member. The local player's own record comes from the
 * application variable "DGuildMember", which the member list sets when it loads.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using LitJson;

using FennoDex.Util;

using com.message.thrift.city;
using com.model.thrift.game;
using com.message.thrift.@global;

public class UIGuildMemberInfoController : UIController
{
    public UILabel memberName;
    public UILabel memberLevel;

    public GameObject weChat;
    public GameObject raiseRank;
    public GameObject reduceRank;
    public GameObject devolveGuild;
    public GameObject deleteMember;

    private DGuildMember self;
    private DGuildMember member;

    public override void init(System.Object param) {
        member = param as DGuildMember;
        self = FennoDexApplication.Instance.Variables["DGuildMember"] as DGuildMember;

        memberName.text = member.NickName;
        memberLevel.text = member.Level.ToString();

        // All actions start hidden, so viewing your own record, or having an unrecognised rank,
        // shows none of them.
        weChat.SetActive(false);
        raiseRank.SetActive(false);
        reduceRank.SetActive(false);
        devolveGuild.SetActive(false);
        deleteMember.SetActive(false);

        // Ids are compared rather than objects, so your own entry shows no actions even when it is
        // a different instance.
        if (self.Id_I.Equals(member.Id_I)) {
            return;
        }

        // A boss can message, hand over the guild and remove anyone else, and can also demote a
        // deputy or promote an ordinary member. A deputy can message anyone but remove only
        // ordinary members. An ordinary member can only message.
        if (self.Rank == (int)MemberRank.GMT_BOSS) {
            if (member.Rank == (int)MemberRank.GMT_DEPUTY) {
                reduceRank.SetActive(true);
            }
            else if (member.Rank == (int)MemberRank.GMT_ORDINARY) {
                raiseRank.SetActive(true);
            }

            weChat.SetActive(true);
            devolveGuild.SetActive(true);
            deleteMember.SetActive(true);
        }
        else if (self.Rank == (int)MemberRank.GMT_DEPUTY) {
            weChat.SetActive(true);
            if (member.Rank == (int)MemberRank.GMT_ORDINARY) {
                deleteMember.SetActive(true);
            }
        }
        else if (self.Rank == (int)MemberRank.GMT_ORDINARY) {
            weChat.SetActive(true);
        }
    }
}
