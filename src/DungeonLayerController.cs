/*
 * Moves this layer vertically in proportion to the camera's height relative to the layer's
 * grandparent, scaled by the public factor.
 */
using UnityEngine;

public class DungeonLayerController : FennoDex.Controller.FrameController {
	public float factor = 0;
	private Transform myTrans;
	
	public Transform CameraTransform { get; set;}

	// Use this for initialization
	void Start () {
		if(null == CameraTransform){
			CameraTransform = GameObject.Find("Scene/Home/Camera").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(myTrans == null)
		{
			myTrans = transform;
		}
		
		Vector3 pos = CameraTransform.position;
		Vector3 pos2 = myTrans.parent.parent.position;
		
		// The local factor shadows the field and is clamped to -1..1, so the offset stays within
		// 15 times this.factor. A camera 20 above the grandparent gives (20 + 170) / 380 = 0.5, an
		// offset of 7.5 times this.factor.
		float factor = (pos.y - pos2.y + 170) / 380;
		if(factor > 1){
			factor = 1;
		}
		else if(factor < -1){
			factor = -1;
		}
		myTrans.localPosition = new Vector3(0,factor * 15 * this.factor,0);
	}
}
