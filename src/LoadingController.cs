/*
 * A loading bar registered as UIManager.loading. It keeps a fraction in val, mirrored to the
 * slider and to a percent label. Enabling it resets the bar to 0. addValue adds only positive
 * steps, and setValue accepts only values from 0 to 1.
 */
using FennoDex.UI;

using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.login;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Cache;
using UnityEngine;
using FennoDex.Event;
using FennoDex.Util;

public class LoadingController :InteractionMaskController 
{
	public UISlider bar;
	
	public UILabel progressText;
	
	private float val;
	
	void Awake ()
	{
		// Only the first Awake registers and hides the bar; later instances skip this.
		if (obj == null) {
			obj = gameObject;
			obj.SetActive (false);		
			UIManager.loading = this;
		}
	}
	
	
	
	
	void Start ()
	{
		bar.value = val;	 
		// The cast truncates: 0.456 shows "45%".
		progressText.text = (int) (val * 100) + "%";
	}
	
	void OnEnable ()
	{
			val = 0f;
			bar.value = val;
			progressText.text=(int) (val * 100) + "%";
	}
	
	//外部提供主动刷新
	public void addValue (float v)
	{	
		// Zero and negative steps are ignored; there is no upper bound check.
		if (v>0) {
			val += v;		
			bar.value = val;		
			progressText.text = (int) (bar.value * 100) + "%";
		}
		

	}
	
	public void setValue (float v)
	{
		
		// Values outside 0 to 1 are ignored and the old value stays.
		if(v>=0 && v<=1)
		{
			val = v;	
			bar.value = v;		
			progressText.text = (int) (v* 100) + "%";	
		}
	}
	
	public float getValue ()
	{	
		return bar.value;
	}
}
