/*
 * Shows the underground info panel's bottom section on click; the controller is fetched once in
 * Start, so uiRoot must be set before Start runs.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SelectAttackTimeDelegate : UIDelegate {
	
	public GameObject uiRoot = null;
	private UIUndergroundInfoController root = null;
	
	private void Start() {
		root = uiRoot.GetComponent<UIUndergroundInfoController>();
	}
	
	public void onClick(GameObject obj) {
		root.uibottom.SetActive(true);
	}
}
