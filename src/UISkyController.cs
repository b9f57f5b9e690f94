/*
 * Shows the player's sky challenge count: init reads the DPlayerProfile held in the application's
 * Variables and writes SkyChallengeTimes into challengeTimes.
 */
using LitJson;

using com.model.thrift.game;

using FennoDex.Util;
using FennoDex.Controller;
using FennoDex.Application;



using FennoDex.UI;

using FennoDex.Network.Http;
using UnityEngine;

public class UISkyController:UIController
{
	public UILabel challengeTimes;
	
	public override void init(object param)
	{
		DPlayerProfile playerInfo = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

		challengeTimes.text = playerInfo.SkyChallengeTimes.ToString();
    }
	
	public void resetChallengeTimes()
	{
	}
}
