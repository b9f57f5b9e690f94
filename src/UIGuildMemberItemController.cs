/*
 * List row for a guild member, showing name, level and a localised rank label.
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
using com.message.thrift.@global;
using com.model.thrift.game;

public class UIGuildMemberItemController : UIItemController
{
    public UILabel name;
    public UILabel level;
    public UILabel rank;

    public UIGuildMembersController uiRootCtrl { get; set; }
    public DGuildMember member { get; set; }

    /// <summary>
    /// InitItem ignores param and reads the member property, so callers set member first. The rank
    /// text comes from "ui.guild.rank." plus the numeric rank: rank 2 looks up "ui.guild.rank.2".
    /// </summary>
    public override void InitItem(System.Object param) {
        JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;

        name.text = member.NickName;
        level.text = member.Level.ToString();
        rank.text = JsonUtil.getString(str, "ui.guild.rank." + member.Rank.ToString());
    }

}
