/*
 * Fills one enemy king entry: its name, its difficulty label, the reward shown and its head
 * texture. The difficulty comes from the diff string, which must be set before setInfo.
 */
using UnityEngine;
using FennoDex.UI;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using LitJson;
using FennoDex.Util;

public class UIKingEnemy : UIController {

	public UILabel kingName;
	public UILabel award;
	public UILabel diffL;
	public UITexture head;

	/// <summary>
	/// Only "1", "2" and "3" are handled; info sets reward only for these, so diff must hold one of
	/// them when setInfo runs.
	/// </summary>
	public string diff {get;set;}

	public DKingdom enemy {get;set;}
	/// <summary>
	/// Read by OpenEnemyKingInfoDelegate and stored as "KingBattleDifficulty".
	/// </summary>
	public int difficulty {get;private set;}

	public GameObject effect;

	JsonData str;

	public void setInfo(DKingdom enemy){
		// The string table must be loaded before info reads the labels from it.
		str = FennoDexApplication.Instance.Config ["string"] as JsonData;
		this.enemy = enemy;
		info (enemy);
	}

	private void info(DKingdom enemy){

		kingName.text = enemy.Name;
		
		IConstant reward = null;
		if(diff == "1"){
			// Each difficulty reads its own spec constant: 1 uses constant-24, 2 uses constant-25
			// and 3 uses constant-26.
			reward = FennoDexApplication.getSpecItem<IConstant>("constant-24");
			diffL.text = JsonUtil.getString(str,"ui.kings.level1");
			difficulty = 1;
		}else if(diff == "2"){
			reward = FennoDexApplication.getSpecItem<IConstant>("constant-25");
			diffL.text = JsonUtil.getString(str,"ui.kings.level2");
			difficulty = 2;
		}else if(diff == "3"){
			reward = FennoDexApplication.getSpecItem<IConstant>("constant-26");
			diffL.text = JsonUtil.getString(str,"ui.kings.level3");
			difficulty = 3;
		}
		
		award.text = reward.Value.ToString ();

		//设置头像
		generateHeadTexture ();
	}

	public void generateHeadTexture(){
		// Uses the enemy stored by setInfo, so it should be called after setInfo.
		head.mainTexture = UIKingdomController.generateKingHeadTexture (enemy, true, 35);
	}

}
