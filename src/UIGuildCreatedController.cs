/*
 * Shows the player's own guild. init posts a guild request for the profile's guild id and shows
 * the waiting indicator. handleMessage stores the returned guild, fills the name and announcement
 * labels, and hides the indicator.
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

public class UIGuildCreatedController : UIController
{
    public UILabel guildName;
    public UILabel announcement;

    /// <summary>
    /// Readable from outside but set only from the response.
    /// </summary>
    public DGuild guild { get; private set; }

    public override void init(System.Object param) {
        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        HttpRequest request = HttpRequest.createInstance( typeof(MGuildOperation) );
        request.HandleMessage = handleMessage;

        MGuildOperation data = request.RequestData as MGuildOperation;
        data.GuildId = profile.GuildId;

        FennoDex.Network.Http.HttpTransport.Instance.post( request );
        FennoDex.UI.UIManager.waiting.show();
    }

    private void handleMessage( IRequest req ) {
        MGuildOperation resp = MessageUtil.getResponseData( req ) as MGuildOperation;

        // When the response has no guild, guild stays unset and the labels keep their current
        // text.
        if (resp.Guild != null) {
            guild = resp.Guild;
            guildName.text = resp.Guild.Name_K;
            announcement.text = resp.Guild.Announcement;
        }

        FennoDex.UI.UIManager.waiting.hide();
    }
}
