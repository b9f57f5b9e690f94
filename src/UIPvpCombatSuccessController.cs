/*
 * Shows the PvP victory panel. It displays the reward amount from constant spec "constant-8" with
 * no decimal places. It also adds one hero card under teamAnchor for each hero in the stored
 * "selfArena" team.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UIPvpCombatSuccessController : UIController {

	public Transform teamAnchor;
	public Transform viewTrans;
    public UILabel corn;
	public Object item;
	
	public override void init ( object param ) {
		this.transData = param;
        IConstant specItem = FennoDexApplication.getSpecItem<IConstant>("constant-8");
        corn.text = specItem.Value.ToString("F0");
		// Without a "selfArena" entry, only the reward label is filled.
		if ( FennoDexApplication.Instance.Variables.ContainsKey("selfArena") ) {
			DArena selfArena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
			for ( int i = 0;  i < selfArena.HeroList.Count; ++i ) {
				DHero dH = selfArena.HeroList[i];
				var go = Instantiate(this.item) as GameObject;
                LuaUtil.initGameObject(go, this.teamAnchor, null);
				UICombatSuccessHeroItemController heroItem = go.GetComponent<UICombatSuccessHeroItemController>();
				// The same DHero is passed for both hero arguments, with viewTrans as the third.
				heroItem.initItem(dH, dH, this.viewTrans);
			}

		}
	}
	
	private void OnDestroy () {
		base.OnDestroy();
	}
}
