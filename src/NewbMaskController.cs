/*
 * Implements a reference-counted mask registered as UIManager.newbMask on Awake and hidden at
 * first. The object is activated on the first show and deactivated only when the last matching
 * hide brings the count back to zero.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Controller;

public class NewbMaskController : NormalController
{
	protected GameObject obj;
	
	int refCount = 0;
	
	void Awake()
	{
		if(obj == null)
		{
			obj = gameObject;
			obj.SetActive(false);
			
			UIManager.newbMask = this;	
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
		// Extra hide calls at zero do nothing.
		if(refCount > 0)
		{
			--refCount;
			if(refCount == 0)
			{
				obj.SetActive(false);
			}
		}
	}
}
