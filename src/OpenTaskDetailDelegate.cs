/*
 * Opens the task detail popup for a task row: the clicked object's name is matched against RefId
 * of the tasks held by the controller on the UITask object, and the match is sent as param.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.jalledex.kings.ui;


public class OpenTaskDetailDelegate:UIDelegate{

		/// <summary>
		/// Kept between clicks, so when no RefId matches, the task from an earlier click, or null
		/// on the first, is sent.
		/// </summary>
		private DTask taskData;


		public OpenTaskDetailDelegate() : base()
		{}

	public void onClick(GameObject obj) {
		UITaskController tt = GameObject.Find ("UITask").GetComponent<UITaskController>();
		string thename = obj.transform.gameObject.name;
		foreach (var dd in tt.taskData) {
			if (dd.RefId.Equals(thename)){
				this.taskData = dd;
				break;
			}
		}
		string currentScene = FennoDexApplication.Instance.Variables ["current_scene"] as string;
		GameObject mainRoot = FennoDexApplication.Instance.Variables [currentScene + "Root"] as GameObject;
		GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
		ge.Param.Add ("uiName", "UITaskDetail");
		ge.Param.Add ("bundleName", "Global");
		ge.Param.Add ("param", this.taskData);
		EventManager.Instance.pushEvent (ge, mainRoot);
	}

}
