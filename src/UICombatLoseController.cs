using com.message.thrift.battle;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// Class for ui combat lose controller.
/// </summary>
public class UICombatLoseController : UIController
{
    /// <summary>
    /// The restart battle button.
    /// </summary>
	public UIButton restartBattleButton;
	public GameObject fuzi;
	private BattleController battleCtrl;

    /// <summary>
    /// Init the specified param.
    /// </summary>
    /// <param name="param">Parameter.</param>
	public override void init (object param)
	{
		GameObject gb = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
		// This local hides the battleCtrl field, so the field is never set here.
		BattleController battleCtrl = gb.GetComponent<BattleController>();
        AudioManager.instance.playUiSound("lose", gameObject);

		// Retrying is blocked for BT_PVE_KING and arena battles.
		if (battleCtrl.battleType == BattleType.BT_PVE_KING || battleCtrl.battleType == BattleType.BT_PVP_ARENA)
        {
			restartBattleButton.isEnabled = false;
		}

		if (battleCtrl.battleType == BattleType.BT_PVP_ARENA)
		{
			fuzi.gameObject.SetActive(true);
		}
	}

    /// <summary>
    /// Gotos the summon hero.
    /// </summary>
	public void goToSummonHero ()
	{
		GameEvent evt = LuaUtil.createGameEvent ("Game.TaskGuide");
		evt.Param.Add ("functionName", "state-1");
		EventManager.Instance.pushEvent (evt, FennoDexApplication.Instance.gameObject);
		// The guide event is pushed before every UI is closed.
		UIManager.Instance.popAllUI ();
	}

    /// <summary>
    /// Gotos the hero bag.
    /// </summary>
	public void goToHeroBag ()
	{
		GameEvent evt = LuaUtil.createGameEvent ("Game.TaskGuide");
		evt.Param.Add ("functionName", "state-6");
		EventManager.Instance.pushEvent (evt, FennoDexApplication.Instance.gameObject);
		UIManager.Instance.popAllUI ();
	}
}
