/*
 * Clears this prepare item's slot from the shared "team" dictionary, which is keyed by slot index
 * as a string, then rebuilds the team display. If no team exists, an empty one is created and
 * stored; a uiRoot without the item controller does nothing.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using System.Collections.Generic ;

public class SetTeamDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	public void onClick(GameObject obj) {
		UICombatPrepareItemController ctrl = uiRoot.GetComponent<UICombatPrepareItemController>() ;
		if(ctrl!=null){
			Dictionary<string,string> tempTeam ;
			if(FennoDexApplication.Instance.Variables.ContainsKey("team")){
				tempTeam = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string> ;
			}else{
				tempTeam = new Dictionary<string, string>() ;
				LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "team", tempTeam) ;
			}
			int indexNum =ctrl.index ;
			tempTeam.Remove(indexNum.ToString()) ;		
			ctrl.uiRoot.SetupTeam() ;
		}
		
	}
}
