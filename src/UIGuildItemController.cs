/*
 * List row for a guild: InitItem keeps the guild passed in as guildData and shows its name.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.UI;
using LitJson;
using FennoDex.Util;
using com.model.thrift.game;

public class UIGuildItemController : UIItemController
{
    public UILabel guildName;
    public UISprite guildIcon;

    public DGuild guildData { get; set; }

    public override void InitItem(System.Object param) {
        guildData = param as DGuild;
        guildName.text = guildData.Name_K;
    }
}
