/*
 * Runs the scene-switch loading mask and registers it with UIManager on Awake. Each time it is
 * enabled, it picks a random tip string from the "string" config and a random background texture.
 * show and hide toggle the object together with the shared newbie mask, so each show must be
 * balanced by a hide or onHideFinish. The state changes only in onShowFinish and onHideFinish.
 */
using System;
using UnityEngine;
using LitJson;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Controller;
using FennoDex.Application;
using com.model.bean.game.spec;

public class SwitchSceneMaskController : FrameController
{
	public enum MaskStateType
	{
        MST_SHOWING,
		MST_SHOW,
		MST_CLOSING,
		MST_CLOSED
    }
	public Transform m1;
	public Texture[] tipTextureArray;
	//加载界面的加载大图
	public UITexture tipTexture;
	//加载界面的提示语
	public UILabel tipText;

	private JsonData strData;
	private float timer;
	TweenPosition[] tps;
	
	protected GameObject obj;
	/// <summary>
	/// Starts as MST_CLOSED; MST_SHOWING and MST_CLOSING are never assigned in this class.
	/// </summary>
	MaskStateType state = MaskStateType.MST_CLOSED;
	
	public MaskStateType getState()
	{
		return state;
	}

	void Awake()
	{
		if(obj == null)
		{
			obj = gameObject;
			
			UIManager.switchSceneMask = this;	
		}
	}
	void OnEnable()
	{
		//读取配置表获取显示文字内容
		if(strData==null && FennoDexApplication.Instance!=null && FennoDexApplication.Instance.Config.ContainsKey("string"))
		{
			strData = FennoDexApplication.Instance.Config["string"] as JsonData;
		}
		if(strData!=null)
		{
			
			IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-12");
			int maxRandom= 1;
			if(constant != null)
			{
				// constant-12 caps the tip number; without it maxRandom stays 1.
				maxRandom = (int)constant.Value;
			}
			// Integer Random.Range excludes its upper bound, so maxRandom 4 picks one of the keys
			// ui.loading.pictips1 to ui.loading.pictips3, and maxRandom 1 always gives pictips1.
			tipText.text = "Tip:"+JsonUtil.getString(strData,"ui.loading.pictips"+UnityEngine.Random.Range(1,maxRandom));
			//加载背景图片
			int tempRandom = UnityEngine.Random.Range (0,tipTextureArray.Length);
			tipTexture.mainTexture =  tipTextureArray [tempRandom];
			tipTexture.SetDimensions(tipTextureArray[tempRandom].width,tipTextureArray[tempRandom].height);
		}
	}
	
	void Start()
	{
		Vector3[] sides = NGUITools.GetSides(UINode.uiCamera);
		
		// OnEnable has already run before Start, so the tip is filled even though the object is
		// hidden here.
		obj.SetActive(false);
		
		tps = m1.GetComponents<TweenPosition>();
	}
	
	/// <summary>
	/// Increments the newbie mask count along with showing this object.
	/// </summary>
	public void show()
	{
		UIManager.newbMask.show();
		
		obj.SetActive(true);
	}
	
	public void hide()
	{
		UIManager.newbMask.hide();
		
		obj.SetActive(false);
	}
	
	public void onShowFinish()
	{
		state = MaskStateType.MST_SHOW;
	}
	
	/// <summary>
	/// Hides the object and releases the newbie mask count taken by show.
	/// </summary>
	public void onHideFinish()
	{
		state = MaskStateType.MST_CLOSED;
		
		obj.SetActive(false);
		
		UIManager.newbMask.hide();
	}
}
