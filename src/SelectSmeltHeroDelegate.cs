/*
 * Forwards a click on a hero list item to its smelt controller, which handles selecting that hero.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SelectSmeltHeroDelegate : UIDelegate {
	public UIHeroListItemWithSmeltController rootCtrl = null;
	
	public void onClick(GameObject obj) {
		rootCtrl.onSelectSmeltHero() ;
	}
}
