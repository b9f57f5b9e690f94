/*
 * Returns the game to the launch scene. `execute` captures the world id, account and password,
 * then `switchScene` tears down the current scene and the shared application state. It loads the
 * "Launch" bundle with `loadLogin` as its callback and saves the three values to PlayerPrefs.
 * `loadLogin` builds the launch object, registers it as the current scene, hides the scene mask
 * and calls `finish`.
 */
using System;
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Cache;
using UnityEngine;

public class BackLoginAction : FrameAction
{
	private string state;
	
	private string worldId;
	
	private string account;
	
	private string password;
	
	private string tempAccount;
	
	private string bound;

    private LoginController loginCtrl;

	public override void execute (IEvent e)
	{
		base.execute (e);
		RuntimeDetector.beginTiming();
		// The mask shown here stays up through the teardown and is hidden only in `loadLogin`.
		UIManager.switchSceneMask.show();
		
		// These are read into fields now because `clearCurrentScene` later empties Variables, so
		// the values could not be recovered from it afterwards.
		worldId = checkInfo("WorldId");
		account = checkInfo("account");
		password = checkInfo("password");
        
        if (FennoDexApplication.Instance.Variables.ContainsKey("account"))
        {
            FennoDexApplication.Instance.Variables.Remove("account");
        }
		
		switchScene();
	}
	
	private void switchScene()
	{
		System.GC.Collect();

		clearCurrentScene();
		ResourceManager.Instance.loadBundle("Launch", loadLogin);
		
		// Persisting the values lets `checkInfo` fall back to them on a later run when Variables
		// lacks the key or holds an empty value.
		PlayerPrefs.SetString("WorldId", worldId);
		PlayerPrefs.SetString("account", account);
		PlayerPrefs.SetString("password", password);
	}
	
	private void registe()
	{
	}
	
	/// <summary>
	/// The current scene entry must be read before `Variables.Clear` runs at the end, since that
	/// call removes `current_scene` too.
	/// </summary>
	private void clearCurrentScene()
	{
		reset();
		NewbFSM.instance.reset();
		CacheManager.unloadBundleSets();
		EventManager.Instance.clear();
		UIManager.Instance.popAllUI();
		FennoDexApplication.Instance.clearExecutableStack();
		FennoDex.Network.Http.HttpTransport.Instance.clear();
		UINoticeController.instance.stopNotice();
		
		
		object obj = null;
		if (FennoDexApplication.Instance.Variables.TryGetValue("current_scene", out obj))
		{
			string sceneKey = (string)obj;
			GameObject scenes = GameObject.Find("Scene");
			// Expects a child named after the stored scene key under the root object "Scene".
			GameObject sceneObject = scenes.transform.FindChild(sceneKey).gameObject;
			GameObject.DestroyImmediate(sceneObject);
			ResourceManager.Instance.unloadBundle(sceneKey);
		}

		if (UIMainController.Instance != null)
		{
			// `Destroy` is deferred to the end of the frame in Unity, so the object's name is
			// still readable on the next line.
			GameObject.Destroy(UIMainController.Instance.gameObject);
			ResourceManager.Instance.unloadBundle(UIMainController.Instance.gameObject.name);
		}
        
        FennoDexApplication.Instance.Variables.Clear();
        FennoDexApplication.Instance.Config.Remove("spec");
		FennoDexApplication.Instance.Singletons.Clear();
        FennoDexApplication.Instance.releaseResource();
    }
	
	private void loadLogin(string value)
	{
        UnityEngine.Object resource = ResourceManager.Instance.loadFromBundle("Launch", "Launch");
        GameObject obj = GameObject.Instantiate(resource) as GameObject;
        LuaUtil.initGameObject(obj, GameObject.Find("Scene").transform, "Launch");
        Launcher loginController = obj.GetComponent<Launcher>();
        loginController.remoteObj.SetActive(false);
        
        // Storing the instance's name as `current_scene` lets a later `clearCurrentScene` find and
        // destroy this object under "Scene".
        FennoDexApplication.Instance.Variables["current_scene"] = loginController.name;
        FennoDexApplication.Instance.Variables[loginController.name + "Root"] = loginController;
        FennoDexApplication.Instance.Variables[loginController.name + "Transform"] = loginController.transform;
		
		UIManager.switchSceneMask.hide();
		
		// This flag is set after `Variables.Clear`, so it survives the teardown and marks the
		// launch scene as reached by going back.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "backLogin", "true");
		
		finish();
	}
	
	/// <summary>
	/// Example: if Variables holds "account" as "" or a non-string, or lacks the key, the
	/// PlayerPrefs value is returned. That value is "" if nothing was saved. A non-empty string in
	/// Variables wins.
	/// </summary>
	private string checkInfo(string key)
	{
		string result = "";
		if (FennoDexApplication.Instance.Variables.ContainsKey(key))
		{
			string value = FennoDexApplication.Instance.Variables[key] as string;
			if (value == null || value.Equals(string.Empty))
			{
				result = PlayerPrefs.GetString(key);
			}
			else 
			{
				result = value;
			}
		}
		else
		{
			result = PlayerPrefs.GetString(key);
		}
		return result;
	}
}
