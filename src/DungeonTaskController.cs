/*
 * Lets the player accept a dungeon task by clicking. onClick posts a task-accept request and shows
 * the waiting indicator. handleMessage runs with the response, opens the task detail UI with the
 * returned task under the current scene's root, and hides the indicator.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using com.message.thrift.global;
using com.model.thrift.game;

using LitJson;

[ExecuteInEditMode]
public class DungeonTaskController : MonoBehaviour, IInteractional {
    public DungeonController dunctrl;

    void Start() {
    }
	
    public void onClick() {
        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // The request goes out only while the profile's dungeon task count is below 5. At a count
        // of 4 the click posts; at 5 or more it does nothing, and no waiting indicator appears.
        if (profile.DungeonTaskNum < 5) {
            HttpRequest request = HttpRequest.createInstance( typeof(MTaskOperation) );
            request.HandleMessage = handleMessage;

            MTaskOperation data = request.RequestData as MTaskOperation;
            data.OpType = MTaskOperationConstants.ACCEPT_DUNGEON_TASK;

            HttpTransport.Instance.post( request );
            FennoDex.UI.UIManager.waiting.show();
        }
    }
	
    private void handleMessage( IRequest req )
    {
        MTaskOperation resp = MessageUtil.getResponseData( req ) as MTaskOperation;
        DTask task = resp.Task;

        string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        // The popup target is the object stored under the current scene name plus "Root". For a
        // scene named "Home" that key is "HomeRoot".
        GameObject curRoot = FennoDexApplication.Instance.Variables[curScene + "Root"] as GameObject;

        GameEvent e = LuaUtil.createGameEvent( "Game.PopUI" );
        e.Param.Add("uiName", "UITaskDetail");
        e.Param.Add("bundleName", "Global");
        e.Param.Add("param", task);
        EventManager.Instance.pushEvent(e, curRoot);
        FennoDex.UI.UIManager.waiting.hide();
    }
}
