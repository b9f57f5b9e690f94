/*
 * Closes every open UI on click; the constructor only calls the base constructor.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SucceedAndPopAllUIDelegate : UIDelegate {
	public SucceedAndPopAllUIDelegate() : base() {
		
	}
	
	public void onClick(GameObject obj) {
		UIManager.Instance.popAllUI();
	}
}
