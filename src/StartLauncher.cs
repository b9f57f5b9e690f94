/*
 * On Awake, instantiates the assigned currentScene object and passes it to LuaUtil.initGameObject
 * under this transform with "Launch".
 */
using System;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;
using FennoDex.Log;

public class StartLauncher : MonoBehaviour
{

    public UnityEngine.Object currentScene;
 
    void Awake()
    {
        GameObject go = GameObject.Instantiate(currentScene) as GameObject;
        LuaUtil.initGameObject(go, this.transform,"Launch");
    }

}
