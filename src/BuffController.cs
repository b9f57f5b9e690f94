/*
 * Base behaviour for a buff on a role. Start shows the spec's animation effect on a named part of
 * the target's avatar and an optional status text. Update runs a periodic tick every rate seconds
 * and counts down time seconds, and destroy removes the effect object, this object and the buff's
 * entry on the target. Level and the number of consumed bubbles scale the duration and the three
 * parameters taken from the spec. Only the first init call sets rate and time, extend adds more
 * time, and subclasses override the virtual hooks.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Util;
using FennoDex.Cache;

public class BuffController : FennoDex.Controller.FrameController {

	protected bool isDestroy = false;
	public int type {get;protected set;}
	public IBuff buffSpec {get;set;}
	public RoleController targetCtrl {get;set;}
	public RoleController origCtrl{get;set;}
	protected GameObject obj;
	protected Object effectPrefab;
	
		private int buffLevel = 1;
	/// <summary>
	/// Values of zero or below are stored as 1, so the (lv - 1) level terms below are never
	/// negative.
	/// </summary>
	public int lv {
		get{
			return this.buffLevel;
		}
		set{
			if(value <= 0){
				this.buffLevel = 1;
			}
			else{
				this.buffLevel = value;
			}
		}
	}
	public int id {get;set;}
	public float duration{
		get{
			// Base duration plus one increase per level above 1, scaled by the buff type's rate
			// for the bubble count. For example Duration 5, increase 1, lv 3 and rate 1.5 give (5
			// + 2) * 1.5 = 10.5. consumeBubbleNum must be at least 1 to index AffectRate.
			float d = this.buffSpec.Duration + (this.lv - 1) * buffSpec.DunrationIncrease;
			IBuffType bt = FennoDexApplication.getSpecItem<IBuffType>(buffSpec.EffectType.ToString());
			if(bt != null){
				d *= bt.AffectRate[consumeBubbleNum - 1];
			}
			return d;
		}
	}
	public int consumeBubbleNum {get;set;}
	public float[] param{
		get{
			float[] result = new float[3];
			result[0] = this.buffSpec.Param1 + (this.lv - 1) * buffSpec.ParaInc1;
			result[1] = this.buffSpec.Param2 + (this.lv - 1) * buffSpec.ParaInc2;
			result[2] = this.buffSpec.Param3 + (this.lv - 1) * buffSpec.ParaInc3;
			IBuffType bt = FennoDexApplication.getSpecItem<IBuffType>(buffSpec.EffectType.ToString());
			if(bt != null){
				float[] rate = bt.AffectRate;
				float affectRate = rate[consumeBubbleNum - 1];
				int[] affectedParams = bt.AffectedParams;
				for(int i = 0 ; i < result.Length ; i ++){ 
					// Only parameters whose AffectedParams flag is positive take the bubble rate;
					// the others keep their level-scaled value.
					result[i] *= affectedParams[i] > 0 ? affectRate : 1; 
				}
			}
			return result;
		}
	}
	
	
	// Use this for initialization
	protected void Start () {
		//播放动画
		
		string[] strArr = this.buffSpec.AnimEffect;
		string name = strArr[0];
		// AnimEffect is [prefab name, bone name]; "null" means no effect. A missing prefab is
		// logged and no effect is shown.
		if(!name.Equals("null"))
		{
			string bone = strArr[1];
			effectPrefab = ResourceManager.Instance.loadFromBundle(name,name+".prefab");
			if(effectPrefab == null)
			{
				Debug.LogError("Buff "+this.buffSpec.Id+"'s animeffect " + name + " is null");
			}
			else
			{
				GameObject child = (GameObject)GameObject.Instantiate(effectPrefab);
				LuaUtil.initGameObject(child,targetCtrl.avatorCtrl.getComponent(bone).transform,name);
				SkillEffectController sec = child.GetComponent<SkillEffectController>();
				sec.play(this.targetCtrl.isRight);
				this.obj = child;
			}
		}
		
		
		string[] strArr2 = this.buffSpec.TextEffect;
		// The status text is attached to the avatar part named ae-7 and is initialised from the
		// spec's first two text values.
		if(!strArr2[0].Equals("null")){
			GameObject state = CacheManager.loadGameObject("e-zhuangtai","e-zhuangtai");
			LuaUtil.initGameObject(state,targetCtrl.avatorCtrl.getComponent("ae-7").transform,"e-zhuangtai");
			BattleStateTextController BSTC = state.GetComponent<BattleStateTextController>();
			BSTC.init(strArr2[0],strArr2[1]);
		}
		
	}
	
	private bool inited = false;
	
	public void init(float rate, float time){
		if(this.inited)
			return;
		this.inited = true;
		this.rate = rate;
		this.time = time;
	}
	
	public void extend(float time){
		this.time += time;
	}
	
	public virtual void onHit(RoleController target){
		
	}
	
	public virtual float modifyAffectValue(IPropertyObject attacker, float value, AttackType attackType)
	{
		return value;
	}
	
	private float timer = 0;
	private float time = 0;
	private float rate = 0;
	
	// Update is called once per frame
	protected void Update () {
		timer += Time.deltaTime;
		// A rate of 0 turns the periodic tick off. Subtracting rate instead of resetting keeps the
		// leftover time, so rate 1 and timer 1.02 leave 0.02.
		if(timer >= rate && rate != 0)
		{
			this.handleRate();
			timer -= rate;
		}
		// A negative time means the countdown has already run out, so handleTime fires only on the
		// frame time first drops below 0. If init has not set time before the first Update, time
		// starts at 0 and handleTime runs on that first frame.
		if(this.time >= 0)
		{
			this.time -= Time.deltaTime;
			if(this.time < 0)
				this.handleTime();
		}
		this.heroBackFire();
	}
	
	protected void OnDestroy()
	{
		base.OnDestroy();
		this.destroy();
	}
	
	protected virtual void heroBackFire(){}
	
	protected virtual void handleTime(){
		this.destroy();
	}
	protected virtual void handleRate(){
		
	}
	
	public virtual bool destroy()
	{
		// isDestroy makes repeat calls do nothing and return false. This includes the call from
		// OnDestroy that follows an explicit destroy.
		if(!this.isDestroy)
		{
			this.isDestroy = true;
			if(this.obj != null)
				Object.Destroy(this.obj);
			Object.Destroy(this.gameObject);
			this.targetCtrl.onRemoveBuff(this.id);
			return true;
		}
		return false;
	}
}
