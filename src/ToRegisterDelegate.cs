/*
 * Switches the login screen to its registration view: a click calls showRegister on the
 * LoginController attached to loginRoot.
 */
using FennoDex.Delegate;
using UnityEngine;
using FennoDex.Event;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.global;
using com.message.thrift.login;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.thrift.@global;

public class ToRegisterDelegate:UIDelegate{
	public GameObject loginRoot;
	public ToRegisterDelegate(){

	}


	private void onClick(GameObject obj){
        loginRoot.GetComponent<LoginController>().showRegister();
    }
}
