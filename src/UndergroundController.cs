/*
 * Keeps the home camera's transform for this view: Start copies it from homeCtrl unless it is
 * already set, and CameraTrans exposes it.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Controller;

using FennoDex.Application;
using FennoDex.UI;

public class UndergroundController : FrameController {
  private Transform cameraTrans;
  public GameObject background;
  public GameObject building;
  public GameObject hero;
  
	public HomeController homeCtrl;
  
  private Transform myTrans;
 
 	public Transform CameraTrans{
		get{return cameraTrans;}
	}
	
	// Use this for initialization
	void Start () {
    if (cameraTrans == null) {
      GameObject cameraObj = homeCtrl.cameraObject;
      cameraTrans = cameraObj.transform;
    }

    myTrans = this.transform;
	}
}
