/*
 * Starts the client. Awake sets engine settings, and Start either reuses a gate URL saved in
 * PlayerPrefs or shows remoteObj so an onClick handler can set one. launch then records scene and
 * flag values in the application and begins a chain of loads in which each callback starts the
 * next step. The chain loads the root config, then the string.json file listed in it, then the
 * Launch bundle, and finally places the Login prefab under Frame/Camera/Panel.
 */
using UnityEngine;

using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Loader;
using FennoDex.Util;

public class Launcher : MonoBehaviour
{
	public bool isDebug = false;
	public bool isLoadFromLocal = false;
	public bool isExecuteNewb = false;
	
	public GameObject currentScene; // 必填 切换scene前需指定scene
	
	public string version = "0.0.0";
	
	public string remoteIP;

	// 这里是单机版，正式服是去底层获取Url
	private string gateIp = string.Empty;

	private string msgUrl = "/file/service/config/downloadRoot";

	public GameObject remoteObj;
	
	public void onClickALY()
	{
		gateIp = "http://gate-a.example:8084/login/entry";
		gateIp = "http://gate-ios.example:7021/login/entry";
		launch();
	}
	
	public void onClickOFFICE()
	{
		gateIp = "http://192.168.1.200:8080/master/entry";// official
		launch();
	}
	
	public void onClickYIF()
	{
		gateIp = "http://192.168.1.12:8080/master/entry";
		launch();
	}
	
	public void onClickCLY()
	{
		gateIp = "http://192.168.1.202:8084/master/entry";
		launch();
	}
	
	public void onClickDL()
	{
		gateIp = "http://192.168.1.188:8080/master/entry";
		launch();
	}
	
	public void onClickWHL()
	{
		gateIp = "http://192.168.1.202:8082/login/entry";
		launch();
	}
	
	void Awake()
	{
		UnityEngine.Random.seed = System.DateTime.Now.Second;

		Application.targetFrameRate = 25;
		
		Application.runInBackground = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		// An empty saved value means no gate has been chosen yet.
		gateIp = PlayerPrefs.GetString("GateIp" , string.Empty);
		if(!gateIp.Equals(string.Empty))
		{
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables , "url" , gateIp);
			launch();
		}
		else
		{
			remoteObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// currentScene must be assigned before launch runs. launch stores the scene under its name and
	/// under Root and Transform suffixes, writes the gate URL under url, and then clears the field.
	/// </summary>
	private void launch()
	{
		remoteIP = gateIp + msgUrl;
		FennoDexApplication.Instance.Constant["debug"] = isDebug;
		FennoDexApplication.Instance.Constant["load_from_local"] = isLoadFromLocal;
		FennoDexApplication.Instance.Constant["execute_newb"] = isExecuteNewb;
		
		FennoDexApplication.Instance.Variables["current_scene"] = currentScene.name;
		FennoDexApplication.Instance.Variables[currentScene.name + "Root"] = currentScene;
		FennoDexApplication.Instance.Variables[currentScene.name + "Transform"] = currentScene.transform;
		
		FennoDexApplication.Instance.Variables["ChannelId"] = "none";
		
		// After this the object holds no reference to the scene root, so another launch would need
		// currentScene set again.
		currentScene = null;
		
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables , "url" , gateIp);
		
		BaseLoader.load(remoteIP , "com.model.thrift.global.DRootConfig.bin" , rootCallBack);
		
		if(remoteObj != null)
		{
			remoteObj.SetActive(false);
		}
	}
	
	private void rootCallBack(string name)
	{
		com.model.thrift.global.DRootConfig root = FennoDexApplication.Instance.Config["DRootConfig"] as com.model.thrift.global.DRootConfig;
		// Only the first entry named string.json is loaded, from gateIp plus its relative Url.
		// Without such an entry the chain stops and no login appears.
		for(int i = 0 ; i < root.Text.Count ; i ++)
		{
			com.model.thrift.global.DRootConfigText text = root.Text[i];
			string TextName = text.Name;
			if(TextName.Equals("string.json"))
			{
				string url = gateIp + text.Url;
				BaseLoader.load(url , text.Name , buildLogin);
				break;
			}
		}
	}
	
	private void buildLogin(string name)
	{
		ResourceManager.Instance.loadBundle("Launch" , launchCallback);
	}
	
	private void launchCallback(string name)
	{
		GameObject pop = ResourceManager.Instance.loadFromBundle("Launch" , "Login") as GameObject;
		
		GameObject w = GameObject.Instantiate(pop) as GameObject;
		// Local position, rotation and scale are reset after parenting so the Login panel sits at
		// the parent's origin at its own size.
		w.transform.parent = this.transform.FindChild("Frame/Camera/Panel");
		w.transform.localPosition = Vector3.zero;
		w.transform.localRotation = Quaternion.identity;
		w.transform.localScale = Vector3.one;
	}
}
