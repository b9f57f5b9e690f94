/*
 * Runs a dungeon reward box. A click plays the open animation and particle effect, resets lifeTime
 * and arms canPlay. Once the effect's duration passes in unscaled time, Update pushes a
 * collect-reward event with this box as ctrl. When collectAwardIdList is set and rootCtrl reports
 * the parent dungeon visible, Update drops one icon per entry, then hides the box.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;

using com.model.thrift.game;
using com.model.bean.game.spec;

public class DungeonBoxController : MonoBehaviour, IInteractional
{
	public DungeonController rootCtrl{get;set;}
	public ParticleSystem effect;
	public float lifeTime {set;get;}
	public float time{get;set;}
	public float timer{get;set;}
	public int num{get;set;}
	public bool canPlay{get;set;}
	public List<string> collectAwardIdList{get;set;}
	private Animator animator;
	
	private void Start () 
	{

	}

	public void onClick()
	{
		this.playEffec();
		// Resetting lifeTime here makes the event below wait a full effect duration after each
		// click.
		this.lifeTime = 0;
		this.canPlay = true;
	}

	public void destoryBox()
	{
		effect.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}
	private void action()
	{
		// The isFriendHome variable must exist and hold a bool, or the cast throws. The two
		// branches differ only in the event name.
		bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		if(isFriendHome){
			GameEvent iniE = LuaUtil.createGameEvent("Game.FCollectRewardDungeon");
		iniE.Param.Add("ctrl", this);
		EventManager.Instance.pushEvent(iniE, this.gameObject);
		}else{
			GameEvent iniE = LuaUtil.createGameEvent("Game.CollectRewardDungeon");
			iniE.Param.Add("ctrl", this);
			EventManager.Instance.pushEvent(iniE, this.gameObject);
		}
	}

	private void playEffec()
	{
		this.animator=this.gameObject.GetComponent<Animator>();
		this.animator.Play("box1Animation");
		effect.gameObject.SetActive(true);
		tk2dSpriteAnimator anim = this.transform.FindChild("xiangzi").GetComponent<tk2dSpriteAnimator>();
		anim.Play();
	}
	private void Update () 
	{
		// Unscaled time keeps the effect wait and the drop pacing running when Time.timeScale
		// changes.
		float delta = Time.unscaledDeltaTime;
		this.lifeTime += delta;
		
		if (this.lifeTime > this.effect.duration && this.canPlay)
		{
			this.canPlay = false;
			this.action();
		}

		if(this.collectAwardIdList != null && this.rootCtrl.isDungeonVisible(this.transform.parent))
		{
			this.timer+=delta;
			// The num == 0 test drops the first icon at once; each later icon waits for more than
			// a second.
			if(this.timer>1f||this.num == 0)
			{
				// The list needs at least one entry, because index 0 is read as soon as the list
				// is set.
				string pic = this.collectAwardIdList[this.num];
				Debug.Log(pic);
				LuaUtil.dungeonDropIcon(this.rootCtrl,pic,this.transform.parent);
				// With three ids, icons drop at num 0, 1 and 2. At num 2 the box clears the list,
				// hides itself and resets num to 0 so it can be reused.
				if(this.num>=this.collectAwardIdList.Count-1)
				{
					this.collectAwardIdList = null;
					this.destoryBox();
					this.num = 0;
					return;
				}
				
				this.num = this.num +1;
				this.timer = 0f;
			}
			
			
		}

	}

}
