/*
 * Fills the level-up panel, comparing the previous and current player levels, and plays the
 * level-up sound.
 */
using com.model.thrift.game;
using FennoDex.Application;
using com.model.bean.game.spec;
using UnityEngine;

/// <summary>
/// Class for ui combat level up controller.
/// </summary>
public class UICombatLevelUpController : UIController
{
	public Transform textsTrans;
	public UILabel preKingLevel;
	public UILabel curKingLevel;
	public UILabel powerUpValue;
	public UILabel prePowerLimit;
	public UILabel curPowerLimit;
	public UILabel preHeroLvLimit;
	public UILabel curHeroLvLimit;

	public Color textColor = Color.green;

	public override void init (object param)
	{
		transData = param;

		// param must be a boxed int holding the previous level. The current level comes from the
		// shared profile, and each level looks up its IPlayer spec by the level as text.
		int preLv = (int)param;

		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		int lv = profile.Level;
		IPlayer preLvSpec = FennoDexApplication.getSpecItem<IPlayer>(preLv.ToString());
		IPlayer lvSpec = FennoDexApplication.getSpecItem<IPlayer>(lv.ToString());

		preKingLevel.text = preLv.ToString();
		curKingLevel.text = lv.ToString();
		powerUpValue.text = lvSpec.PowerUp.ToString();

		prePowerLimit.text = preLvSpec.Power.ToString();
		curPowerLimit.text = lvSpec.Power.ToString();
		// The hero level limit labels show the player levels themselves.
		preHeroLvLimit.text = preLv.ToString();
		curHeroLvLimit.text = lv.ToString();

		AudioManager.instance.playUiSound ("lvUp-1", gameObject);
	}
}
