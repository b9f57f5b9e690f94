using UnityEngine;
using com.model.thrift.game;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// Camera state. 摄像机状态
/// </summary>
public class CameraState : State {
	/// <summary>
	/// 摄像机是否水平移动.
	/// </summary>
	public bool hScroll;
	
	/// <summary>
	/// Gets the ctrl.
	/// </summary>
	/// <value>The ctrl.</value>
	public HomeController ctrl {
		get {
			// Every access looks up HomeRoot and calls GetComponent again. A missing HomeRoot key
			// throws, and a missing or non-GameObject entry gives a null homeRoot.
			GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			return homeRoot.GetComponent<HomeController>();
		}
	}
	/// <summary>
	/// Gets or sets the fsm.
	/// </summary>
	/// <value>The fsm.</value>
	public MoveCameraFSM fsm {
		get;
		set;
	}
	/// <summary>
	/// Handles the animation event.
	/// </summary>
	/// <param name="eve">Eve.</param>
	public virtual void handleAnimationEvent(string eve) {
	}
}
