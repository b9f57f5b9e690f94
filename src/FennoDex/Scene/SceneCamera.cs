/*
 * Camera component that holds the tk2dCamera and Unity Camera on its GameObject, drag flags and a
 * vertical offset ep. init must run before the camera properties are used, since it fills them and
 * derives ep from the target resolution.
 */
using System;
using UnityEngine;
using FennoDex.Log;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Lua;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Scene;

namespace FennoDex.Scene
{
	public class SceneCamera : MonoBehaviour
	{
		public tk2dCamera tkCamera{ get; set;}
		public bool DragSwitch{ get; set;}
		public bool isDraging{ get; set;}
		
		public tk2dCamera realCamera
		{
			get {  return tkCamera; }
		}
		
		public Camera unityCamera {get;set;}
		
		protected float ep;
		/// <summary>
		/// Default per-axis speeds for subclasses.
		/// </summary>
		protected float xSpeed = 12.0f;
		protected float ySpeed = 12.0f;

		public virtual void init ()
		{
			tkCamera = gameObject.GetComponent<tk2dCamera> ();
			unityCamera = gameObject.GetComponent<Camera>();
			DragSwitch = true;
			isDraging = false;
			
			String isRetina = PlayerPrefs.GetString("IsRetina");
			String system = PlayerPrefs.GetString("System");
			
			// Pixels per meter scale with a 1136-wide reference: a target width of 1136 gives 1,
			// and 2272 gives 2.
			tkCamera.CameraSettings.orthographicPixelsPerMeter = realCamera.TargetResolution.x / 1136;
			
			Vector2 screen = tkCamera.TargetResolution;
			float e = tkCamera.CameraSettings.orthographicPixelsPerMeter;
			float v = screen.y / e / 2 ;
			float temp = 320 - v;
			// Example: 1136x640 gives e = 1, v = 640/1/2 = 320, temp = 0, so ep = -485. A taller
			// view makes temp negative and lowers ep further.
			ep = -485 + temp;
		}
	}
}
