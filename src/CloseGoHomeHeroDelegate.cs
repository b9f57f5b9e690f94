/*
 * Ends hero movement on the home camera, calls the home controller's isClick(false), shows the
 * main UI again and destroys this object's parent panel.
 */
using UnityEngine;
using FennoDex.Application;

public class CloseGoHomeHeroDelegate : FennoDex.Delegate.UIDelegate
{
	public void onClick(GameObject obj)
	{
		GameObject HomeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = HomeRoot.GetComponent<HomeController>();

		homeCtrl.cameraInst.isMoveHero = false;
		homeCtrl.isClick(false);

		UIMainController.Instance.gameObject.SetActive( true );

		Object.Destroy(transform.parent.gameObject); 
	}
}
