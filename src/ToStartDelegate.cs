/*
 * A click calls showStart on the LoginController attached to loginRoot.
 */
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
public class ToStartDelegate:UIDelegate{

	public GameObject loginRoot;
	public ToStartDelegate(){

	}

	public void onClick(GameObject obj){
		loginRoot.GetComponent<LoginController>().showStart();
	}
}
