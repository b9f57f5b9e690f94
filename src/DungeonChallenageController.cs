/*
 * Shows and handles a difficulty marker on a dungeon tile. init reads dungeonCtrl.data: when State
 * is above 3, a ChallenageState of 0 or 3 hides the marker. Any other value shows the marker with
 * its sprite, label and lock. onClick refuses locked tiles; otherwise it stores the dungeon id and
 * asks for a switch to the World scene.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network;

using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Application;


//用在地块上的挑战控件 id 由地块传过来 并且挑战状态 （未开启 开启 困难象征难度的兽标）

public class DungeonChallenageController : FrameController, IInteractional 
{
	//地块控制器
	public DungeonController dungeonCtrl ;
	public GameObject lockSprite;
	
	public GameObject kunNanLabel;
	
	public GameObject eMengLabel;
	
	//图标渲染    普通  困难  噩梦
	public tk2dSprite difficultyIcon;
	
		public void init()
	{
		//通过地块的id找出相应字段并渲染     更新的时候也重新渲染
		if(this.dungeonCtrl != null)
		{
			
			DDungeon dData = this.dungeonCtrl.data;
			if(dData != null)
			{	
				// When data is null or State is 3 or less, init leaves the marker's active state
				// as it was.
				if(dData.State > 3)
				{
					if(dData.ChallenageState == 3 || dData.ChallenageState == 0)
					{
						this.gameObject.SetActive(false);
					}
					else
					{
		                this.gameObject.SetActive(true);
						// The sprite name is nandu plus ChallenageState + 1; for example, state 1
						// gives "nandu2".
						this.difficultyIcon.SetSprite("nandu"+(dData.ChallenageState + 1));
		                if(dData.ChallenageState == 1)
						{
							kunNanLabel.gameObject.SetActive(true);
							eMengLabel.gameObject.SetActive(false);
						}
		                else if(dData.ChallenageState == 2)
						{
						kunNanLabel.gameObject.SetActive(false);
						eMengLabel.gameObject.SetActive(true);
						}
						
						DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		                // Adding one on both sides cancels out. The tile locks whenever its
		                // ChallenageState exceeds the city's, for example 2 against a city value
		                // of 1.
		                if(this.dungeonCtrl.data.ChallenageState+1 > city.ChallenageState+1)
						{
							lockSprite.SetActive(true);
						}
		                else
						{
							lockSprite.SetActive(false);
						}
					}	
				}
			}
		}
	}
	
	public override void onClick() 
	{
		if(dungeonCtrl == null || dungeonCtrl.data == null)
		{
			return;
		}
		
			// Variables must hold a DCity under "DCity"; the same lock rule as init decides
			// whether the click is refused.
			DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
			if(this.dungeonCtrl.data.ChallenageState+1 > city.ChallenageState+1)
			{
				UIManager.Instance.popErrorDlg("ui.confirm.text.level is locked");
				return;
			}
		// The dungeon id is stored in the shared variables before the scene switch event is
		// pushed.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "CurDungeonId", this.dungeonCtrl.data.Id_I);
		
		GameEvent e = LuaUtil.createGameEvent("Game.SwitchScene");
		e.Param.Add("sceneName", "World");
		EventManager.Instance.pushEvent(e, (FennoDexApplication.Instance).gameObject);
		
	}
}
