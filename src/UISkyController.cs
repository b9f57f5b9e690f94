using LitJson;

using com.model.thrift.game;

using FennoDex.Util;
using FennoDex.Controller;
using FennoDex.Configure;
using FennoDex.Application;

using FennoDex.Service;
using FennoDex.Service.ProtocolData;

using LaboratoryIO.Api;
using LaboratoryIO.Protocol;

using FennoDex.UI;
using FennoDex.UI.Notification;

using FennoDex.CachedData;
using FennoDex.Service.Game;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Protocol.Game;
using ThriftSharp;
using UnityEngine;

public class UISkyController:UIController
{
	public UILabel challengeTimes;
	
	/// <summary>
	/// Shows the remaining sky challenges from the cached player profile, which must already be
	/// loaded.
	/// </summary>
	public override void init(object param)
	{
		DPlayerProfile playerInfo = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

		challengeTimes.text = playerInfo.SkyChallengeTimes.ToString();
    }
	
	public void resetChallengeTimes()
	{
	}
}
