/*
 * Implements a reference-counted interaction mask that registers itself with UIManager on Awake
 * and starts hidden. show and hide keep a count, so the mask stays visible until every show has a
 * matching hide. Clicks on the mask are passed to the newbie state machine as NET_CLICK_UI events,
 * but only while it has a current state.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Controller;
using static NewbFSM;

public class InteractionMaskController : NormalController
{
	protected GameObject obj;
	
	/// <summary>
	/// Number of outstanding show calls; isShow is true while it is above zero.
	/// </summary>
	int refCount = 0;
	
	public bool isShow
	{
		get
		{
			if(refCount > 0)
			{
				return true;
			}
		
			return false;
		}
	}
	
	void Awake()
	{
		if(obj == null)
		{
			obj = gameObject;
			obj.SetActive(false);
			
			UIManager.interactionMask = this;	

		}
	}
	
	public void show()
	{
		if(refCount == 0)
		{
			obj.SetActive(true);
		}
		
		++refCount;
	}
	
	public void hide()
	{
		// A hide with no outstanding show is ignored, so the count never goes negative.
		if(refCount > 0)
		{
			--refCount;
			if(refCount == 0)
			{
				obj.SetActive(false);
			}
		}
	}
	
	public void onClick()
	{
		if (NewbFSM.instance.getCurState () != null) 
		{
			NewbEvent nevent = new NewbEvent();
			nevent.type = NewbEventType.NET_CLICK_UI;
			nevent.param.Add(this.gameObject);
			NewbFSM.instance.processEvent(nevent);
		}
	}
}
