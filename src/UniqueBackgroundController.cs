/*
 * Moves this background horizontally by factor times the camera's x offset from its starting
 * position, for example half as far at factor 0.5. Height and depth stay fixed.
 */
using UnityEngine;
using FennoDex.Controller;

public class UniqueBackgroundController : FrameController
{
	public GameObject camera;
	public Transform cameraTrans;
	public float factor;
	private Vector3 origCameraPos;
	private Vector3 origPos;
	private Transform myTrans;
	// Use this for initialization
	void Start () {
		origCameraPos = camera.transform.position;
		origPos = transform.position;
		myTrans = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 curCameraPos = cameraTrans.position;
		myTrans.position = new Vector3(origPos.x + (curCameraPos.x-origCameraPos.x)*factor, origPos.y, origPos.z);
	}
}
