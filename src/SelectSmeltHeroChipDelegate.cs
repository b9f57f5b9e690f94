/*
 * Forwards a click on a hero chip list item to that item's controller, which handles the chip
 * selection.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SelectSmeltHeroChipDelegate : UIDelegate {
	public UIHeroChipListItemController  rootCtrl= null;
	
	public void onClick (GameObject obj)
	{
		rootCtrl.onSelectSmellHeroChip() ;
	}
}
