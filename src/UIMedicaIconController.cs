/*
 * Fills a medica icon cell with its localized name, held count and sprite. setInfo needs non-null
 * data and spec, because it reads MedicaNum and Id from them. The name property declared here
 * hides the inherited Object.name, so setting it does not rename the GameObject.
 */
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Resource;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 药剂图标
/// </summary>
public class UIMedicaIconController : UIController
{
	public DMedica medicaData
	{
		get;
		set;
	}
	public IMedica medicaSpec
	{
		get;
		set;
	}

	public string name
	{
		get;
		set;
	}

	public UISprite medicaIcon;
	public UILabel medicaName;
	public UILabel medicaNum;

	public Transform starRoot;

	void Start()
	{
		initBackground();
	}

	public void setInfo(DMedica medicaData, IMedica medicaSpec, string name)
	{
		this.name = name;
		this.medicaData = medicaData;
		this.medicaSpec = medicaSpec;

		int type = medicaSpec.Type;

		List<DMedica> medica = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;
		JsonData strs = FennoDexApplication.Instance.Config["string"] as JsonData;
		medicaName.text = JsonUtil.getString(strs, "ui.medica.name." + medicaSpec.Id);
		medicaNum.text = medicaData.MedicaNum.ToString();
		medicaIcon.spriteName = medicaSpec.Icon;
	}
}
