/*
 * Handles a click on a task icon by reading the task from the icon's controller. When StateName is
 * "null" it raises Game.NotSatisfied on the icon. Otherwise it sends Game.TaskGuide, with
 * StateName as functionName, to the application object and then closes all UI.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;
using com.jalledex.kings.ui;

/// <summary>
/// 微任务栏 任务战斗功能代理
/// </summary>
public class TaskGuideDelegate : FennoDex.Delegate.UIDelegate {

    /** 本UI所在的根节点 */
    public GameObject uiRoot;
    /**任务数据**/
    private ITask taskInfo;

    public void onClick(GameObject obj)
    {
        UITaskIconController root = uiRoot.GetComponent<UITaskIconController>();
        taskInfo = root.taskInfo;
        // The test compares the text with the string "null", not with a null reference.
        if (taskInfo.StateName.Equals("null"))
        {
            GameEvent unSatisfied = LuaUtil.createGameEvent("Game.NotSatisfied");
            EventManager.Instance.pushEventAndExcute(unSatisfied, uiRoot);
        }
        else
        {
            GameEvent taskGuide = LuaUtil.createGameEvent("Game.TaskGuide");
            taskGuide.Param.Add("functionName", taskInfo.StateName);
            EventManager.Instance.pushEvent(taskGuide, FennoDexApplication.Instance.gameObject);
			FennoDex.UI.UIManager.Instance.popAllUI();  //打开任务后清理UI
        }
    }
}
