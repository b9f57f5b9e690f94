/*
 * Drives a mailbox object that opens the mail UI when clicked and shows a marker while unread mail
 * exists. onClick fetches and caches the home root, then pushes a "Game.PopUI" event to it for the
 * "UIMail" UI in the "Home" bundle. setMailBoxState sets the marker from a mail list.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;

public class MailBoxController : MonoBehaviour, IInteractional {
	
	public GameObject mark;
	private GameObject homeRoot;


	void Start ()
	{
		mark.SetActive (false);
	}
	
	public void onClick ()
	{
		// The home root is looked up only on the first click and reused afterwards.
		if (homeRoot == null)
		{
			homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		}
		
		GameEvent popUIEvent = LuaUtil.createGameEvent ("Game.PopUI");
		popUIEvent.Param.Add ("uiName", "UIMail");
		popUIEvent.Param.Add ("bundleName", "Home");
		popUIEvent.Param.Add ("param", this);
		
		EventManager.Instance.pushEvent (popUIEvent, homeRoot.gameObject);
	}
	
	public void setMailBoxState (List<DMail> mailList)
	{
		if (mailList == null)
		{
			return;
		}
		
		// The first unread mail turns the marker on and ends the scan. A list with no unread mail,
		// including an empty one, turns it off, while a null list leaves the marker as it was.
		foreach (DMail m in mailList)
		{
			if (!m.HaveRead)
			{
				mark.SetActive (true);
				return;
			}
		}
		mark.SetActive (false);
	}
}
