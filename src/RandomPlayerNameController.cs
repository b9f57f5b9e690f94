/*
 * A UI controller that holds a player name input field and a JSON data field.
 */
using FennoDex.Controller;
using FennoDex.StateMachine;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Application;
using LitJson;
using com.model.thrift.game;
using UnityEngine;

public class RandomPlayerNameController : UIController
{
	public UIInput playerName;
	JsonData str;
}
