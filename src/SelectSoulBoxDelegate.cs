/*
 * Opens a soul box on the manager controller; the box number comes from the clicked object's name,
 * which must parse as an int.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SelectSoulBoxDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	public void onClick(GameObject obj) {
		UISoulBoxManagerController ctrl = uiRoot.GetComponent<UISoulBoxManagerController>();
		ctrl.setSoulBoxState(true, int.Parse(obj.name));
	}
}
