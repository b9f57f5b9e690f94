/*
 * List row for one guild applicant. InitItem keeps the member passed in and fills the name and
 * level labels from it.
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

public class UIGuildApplicantItemController : UIItemController
{
    public UILabel name;
    public UILabel level;

    public DGuildMember member { get; set; }

    public override void InitItem(System.Object param) {
        // A param that is not a DGuildMember makes member null, and the label updates below then
        // fail.
        member = param as DGuildMember;

        name.text = member.NickName;
        level.text = member.Level.ToString();
    }
}
