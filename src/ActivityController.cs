/*
 * Instance builds one ActivityController with new on first access and returns that same object
 * afterwards; Start and setData are empty.
 */
using UnityEngine;
using FennoDex.Controller;

public class ActivityController : NormalController {
	private static ActivityController _instance = null;
	public static ActivityController Instance {
		get {
			if (_instance == null) {
				_instance = new ActivityController ();
			}

			return _instance;
		}
	}

	void Start () {
	
	}

	private void setData(){

	}
}
