/*
 * A dropped bubble that is collected by a click, or automatically in auto battle once it has
 * landed. When collected it flies to the current skill hero for its color type, or hides itself if
 * there is no such hero, and shows a colored burst. The battle controller is looked up lazily from
 * the application's BattleRoot variable. The skill path is taken only when that controller is a
 * BattleWithSkillBubbleController.
 */
using UnityEngine;
using FennoDex.Application;

public class BubbleController : DropObjectController
{
	private BattleController bc;
	
	public int colorType {get;set;}
	
	protected new void Update()
	{
		base.Update();
		// Auto mode waits for the first landing, and hasCollected keeps onClick from being
		// triggered again on later frames.
		if(battleCtrl != null && battleCtrl.isAuto && hasTouchGround && !hasCollected)
		{
			onClick();
		}
	}
	
	public override void onClick()
	{
		if(hasCollected)
		{
			return;
		}
		hasCollected = true;
		if(bc == null)
		{
			GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
			bc = battleRoot.GetComponent<BattleController>();
		}
		if(bc is BattleWithSkillBubbleController)
		{
			skillBubbleOnClick();
		}
		else
		{
			buffBubbleOnClick();
		}
		
		
	}
	
	private void skillBubbleOnClick()
	{
		BattleWithSkillBubbleController bwcs = (BattleWithSkillBubbleController)bc;
		HeroController hero = bwcs.getCurSkillHero(colorType);
		if(hero != null)
		{
			bool result = initLinear(hero.transform.position);
			if(result)
			{
				// The hero's job picks the burst color, and a job other than 1 to 3 shows no
				// burst.
				bwcs.bubbleReached(hero);
				if(hero.spec.Job == 1)
				{
					boom(0.98f,0.49f,0.12f,1);
				}
				else if(hero.spec.Job == 2)
				{
					boom(0.88f,0.98f,0.13f,1);
				}
				else if(hero.spec.Job == 3)
				{
					boom(0.27f,0.88f,0.85f,1);
				}
			}
		}
		else
		{
			bool result = setNull();
			if(result)
			{
				if(colorType == 1)
				{
					boom(0.98f,0.49f,0.12f,1);
				}
				else if(colorType == 2)
				{
					boom(0.88f,0.98f,0.13f,1);
				}
				else if(colorType == 3)
				{
					boom(0.27f,0.88f,0.85f,1);
				}
			}
		}
		// The collect sound plays whether the bubble flew to a hero or was hidden.
		AudioManager.instance.playSound("col-bub",this.gameObject,false,1.0f);
	}
	
	private void buffBubbleOnClick()
	{
	}
}
