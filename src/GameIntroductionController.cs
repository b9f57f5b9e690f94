/*
 * Scene controller for the introduction scene. Start initialises the scene camera, and Update
 * advances the NewbFSM state machine once per frame.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Util;

using com.model.thrift.game;
using com.message.thrift.city;
using com.message.thrift.global;

using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Scene;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using LitJson;

[ExecuteInEditMode]
public class GameIntroductionController : SceneController
{
    public GameIntroductionController(){
    }
    void Start () {
        SceneCamera camera = cameraObject.GetComponent<SceneCamera>();
        camera.init();
    }

    void Update () {
        NewbFSM.instance.run();
    }

}
