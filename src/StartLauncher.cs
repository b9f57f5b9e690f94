using System;
using FennoDex.Application;
using FennoDex.Interpreter;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Native;
using UnityEngine;
using FennoDex.Management;
using FennoDex.Log;
using FennoDex.Pool;

public class StartLauncher : MonoBehaviour
{

    public UnityEngine.Object currentScene;
 
    void Awake()
    {
        GameObject go = GameObject.Instantiate(currentScene) as GameObject;
        LuaUtil.initGameObject(go, this.transform,"Launch");
    }

}
