/*
 * Initialises the SceneCamera component on the assigned camera object when the controller starts.
 */
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Scene;
using UnityEngine;

public class IkonController : NormalController {

    public GameObject camera;
	public TextMesh tm;

	// Use this for initialization
	void Start () {
		camera.GetComponent<SceneCamera>().init();
	}
}
