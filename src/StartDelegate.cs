/*
 * Derives from MonoBehaviour, not UIDelegate; a click asks the login controller on loginRoot to
 * show its input.
 */
using FennoDex.Delegate;
using FennoDex.UI;
using UnityEngine;
using FennoDex.Network.Http;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using K0;


public class StartDelegate : MonoBehaviour {
	public GameObject loginRoot;
	
	public void onClick(GameObject obj) {
		loginRoot.GetComponent<LoginController>(). showInput();
	}
}
