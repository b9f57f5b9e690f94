/*
 * Dungeon version of the monster view: onReload loads the avatar named by the spec's Type only
 * when none exists yet, tells its RoleAvatorController which model and index to show, attaches it
 * under this object, and greys it out when it is not the monster now being fought. isDisable and
 * unDisable turn that grey tint on and off.
 */
using UnityEngine;
using LitJson;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Cache;

public class UIDungeonMonsterController : UIMonsterController
{
	public GameObject hpBarPrefab;
	public GameObject timeAction;

	public UIUndergroundInfoController underCtrl{ get; set;}

	public int monsterId { get; set;}

	public void isDisable()
	{
		if (this.avatorCtrl != null) {
			this.avatorCtrl.setAvatorColor (this.avator.gameObject, new Color (0.2f, 0.2f, 0.2f, 1.0f));
		}
	}

	public void unDisable()
	{
		if (this.avatorCtrl != null)
		{
			this.avatorCtrl.resetAvatorColor(this.avator);
		}
	}

	protected override void onReload() {
        if (this.avator == null)
        {
            this.avator = CacheManager.loadGameObject(this.spec.Type, this.spec.Type);
            this.avatorCtrl = this.avator.GetComponent<RoleAvatorController>();
			if(spec==null)
			{
				this.avatorCtrl.updateMonsterAvator(1,2);
			}else
			{
			string tempType = spec.Type;
			// The model number is the text after the first "-" in Type, so "monster-12" gives 12;
			// with no "-", IndexOf returns -1 and the whole string is parsed.
			int sum = tempType.IndexOf("-");
			tempType = tempType.Substring(sum+1);
			this.avatorCtrl.updateMonsterAvator(int.Parse(tempType), spec.Idx);
			}
            this.avatorCtrl.baseAnimation = this.baseAnimation;
            this.avatorCtrl.rate = this.rate;

			LuaUtil.initGameObject (this.avator, this.transform,this.spec.Type);

			// The great-grandparent's name is read as a 1-based slot number, and while FightState
			// is 1 only slot MonsterIdx+1 stays in colour; for example, MonsterIdx 0 keeps slot
			// "1" lit.
			if (int.Parse (this.avator.transform.parent.parent.parent.name) != underCtrl.data.MonsterIdx+1 && this.underCtrl.data.FightState == 1)
			{
				this.isDisable();
			}

			this.avatorCtrl.exchangeLayer (this.avator, this.gameObject.layer);
			this.animationObj = this.avatorCtrl.getAnimationObject ();
			if (isRight) {
				this.avatorCtrl.convertZ (this.animationObj);
				this.avatorCtrl.turnRightImpl ();
			} else {
				this.avatorCtrl.turnLeftImpl ();
			}
        }
        // Loaded is set even when the avatar already existed and nothing was rebuilt.
        this.Loaded = true;
    }
}
