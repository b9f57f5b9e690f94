/*
 * Binds a dungeon battle timer and icon, and on finish swaps which child of the icon is shown.
 */
using UnityEngine;

using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

public class DungeonBattleAction : DungeonBattleStateAction {

	private Transform iconTrans;

	public override void execute(IEvent e){
		base.execute (e);
		UILabel timerLabel = e.Param["shijian"] as UILabel;
		DungeonBattleStateAction action = e.Param ["action"] as DungeonBattleStateAction;
		UISlider slider = e.Param ["xuetiao"] as UISlider;
		Transform trans = e.Param ["iconTrans"] as Transform;
		UILabel killLabel = trans.FindChild ("shunsha").FindChild ("henxian").FindChild ("shuliang").gameObject.GetComponent<UILabel>();
		// The timer label goes to the action passed in the event, which need not be this instance.
		action.text = timerLabel;

		iconTrans = trans;
	}

	protected override void  onFinish(){
		// Uses the icon stored by execute: shunsha is hidden and gongji shown.
		iconTrans.FindChild ("shunsha").gameObject.SetActive (false);
		iconTrans.FindChild ("gongji").gameObject.SetActive (true);
	}
}
