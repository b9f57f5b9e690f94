/*
 * Selects all of one hero chip for smelting by writing its full ChipNum into the shared
 * selectTable under "c-" plus RefId, and showing that number in the item label.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using System.Collections.Generic;

public class SelectMaxSmeltHeroChipDelegate : UIDelegate {
	public UIHeroChipListItemController rootCtrl = null;
	
	public  void onClick (GameObject obj)
	{
		Dictionary<string,int>  selectTable = rootCtrl.uiRootCtrl.selectTable ;
		com.model.thrift.game.DChip heroChip = rootCtrl.heroChipData;
		int currentNum =int.Parse(rootCtrl.seletChipNum.text) ;
		// The label holds the current selection. At or above ChipNum nothing changes; with ChipNum
		// 5 and label "2", both the table and the label become 5.
		if(currentNum>=heroChip.ChipNum){
			return ;	
		}
		if(selectTable.ContainsKey("c-"+heroChip.RefId)){
			selectTable["c-"+heroChip.RefId]=heroChip.ChipNum ;
		}else{
			selectTable.Add("c-"+heroChip.RefId,heroChip.ChipNum) ;
		}
		rootCtrl.seletChipNum.text=heroChip.ChipNum.ToString() ;
	}
}
