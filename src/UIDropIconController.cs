/*
 * Holds one prop entry: Start sets the background, and setInfo keeps the given DProp in propData
 * and leaves the name label empty.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Util;
using System.Collections.Generic;
using LitJson;
using FennoDex.Application;
public class UIDropIconController : UIController {

	public UISprite propIcon;
	public UILabel propName;
	public DProp propData{ get; set;} 

	// Use this for initialization
	void Start () {
		this.initBackground ();
	}


	public void setInfo(DProp propData,IProp dropSpec)
	{
		this.propData = propData;
		int type = dropSpec.Type;
		List<DProp> list = FennoDexApplication.Instance.Variables ["PropList"] as List<DProp>;
	
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;

		this.propName.text = string.Empty;
	}
	

}
