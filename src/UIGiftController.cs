/*
 * Holds a reference to the king detail controller, passed in through setData. Its init and enable
 * hooks do nothing.
 */
using UnityEngine;
using FennoDex.UI;

public class UIGiftController : UIController {

	public UIKingDetailController rootCtrl{ get; set;}
	public UIInput put;

	public void init(object param)
	{
	}

	public void setData(UIKingDetailController ctrl){
		rootCtrl = ctrl;
	}

	void OnEnable () {

	}

	void OnDisable () {

	}
}
