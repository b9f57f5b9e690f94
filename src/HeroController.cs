/*
 * Drives one hero on the field. It keeps the hero's server data and spec, turns them into battle,
 * element and extend property arrays, and hands behaviour to a HeroFSM created on first use. The
 * visual figure is taken from the cache in onReload and returned in onUnload. A looping sound or
 * run smoke requested while the figure is absent is remembered in toBePlaySound and
 * isSmokePlaying, so it can be replayed on the next load. Animation events from the figure are
 * forwarded to the current hero state.
 */
using FennoDex.Application;
using com.model.bean.game.spec;
using Spec = com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.StateMachine;
using c = com.model.thrift.game;
using NHttp = FennoDex.Network.Http;

using System;
using System.Collections.Generic;
using FennoDex.Cache;
using UnityEngine;

public class HeroController : RoleController
{

	public ObjectCollection audioMap;
	
	protected GameObject avator;
	
	protected HeroFSM _fsm;
	
	protected c.DHero _data;
	
	/// <summary>
	/// Name of a looping sound to restart when the figure is reloaded; only looping calls of
	/// playSound keep it, and other calls clear it.
	/// </summary>
	protected string toBePlaySound;
	
	protected GameObject runSmoke;
	
	/// <summary>
	/// Remembers that run smoke was asked for, so onReload can start it again after the figure is
	/// rebuilt.
	/// </summary>
	protected bool isSmokePlaying;
	
	/// <summary>
	/// The machine is created on first access and bound to this controller, so run, popState,
	/// getCurState and clearState always reach a machine.
	/// </summary>
	protected HeroFSM fsm{
		get{
			if(_fsm == null)
			{
				_fsm = new HeroFSM(); 
				_fsm.ctrl = this;
			}
			
			return _fsm;
		}
		set{_fsm = value;}
	}
	
	public IHero spec {get; set;}
	
	public IDungeon giftDungeon {get; set;}
	
	public int giftType {get; set;}
	
	public c.DHero data{
		get{return _data;}
		set{_data = value;}
	}
	
	public bool isBorder {get;set;}
	
	public Transform chaseTargetTrans {get;set;}
	
	public ISkill ActiveSkillSpec {get;set;}
	
	public int attackTimes {get; set;}
	
	public int beAttackTimes {get; set;}
	
	protected void Start ()
	{
		fsm.ctrl = this;
		myTrans = transform;
	}

	public void playSound(string name,bool loop = false){
		// Only looping sounds are recorded for replay; a one-shot call also clears any remembered
		// loop, even when no figure is loaded and nothing plays now.
		if (loop) {
			toBePlaySound = name;
		}
		else {
			toBePlaySound = null;
		}
		if (avatorCtrl != null) {
			// Hit sounds on a HomeHeroController pass 0.5f as the last argument, and every other
			// sound passes 1f.
			if (this is HomeHeroController && name.Contains("-hit") ) {
				AudioManager.instance.playSound(name, avatorCtrl.gameObject, loop, 0.5f);
			}
			else {
				AudioManager.instance.playSound(name, avatorCtrl.gameObject, loop, 1f);
			}
		}
	}
	
	public void stopSound(){
		toBePlaySound = null;
		if (avatorCtrl != null) {
			AudioManager.instance.stopSound(avatorCtrl.gameObject);
		}
	}

	public virtual void setData(c.DHero data){

		if(data == null){
			return;
		}
		// Newer data wins. Data is replaced only when none is held yet or the incoming Mark is
		// greater; an equal or lower Mark returns early and leaves spec untouched. For example,
		// with Mark 3 held, an incoming 3 is ignored and an incoming 4 replaces it.
		if (this.data == null) {
			this.data = data;
		} else if (this.data.Mark < data.Mark){
			this.data = data;
		} else {
			return;
		}
		
		//持有自己的数值
		spec = FennoDexApplication.getSpecItem<IHero>(data.RefId);
		
		// giftType comes from the gift dungeon's Attribute. The active skill spec is fetched only
		// when the hero names one; otherwise ActiveSkillSpec keeps its earlier value.
		if(spec != null){
			giftDungeon = FennoDexApplication.getSpecItem<IDungeon>(spec.Gift);
			giftType = giftDungeon.Attribute;
			
			if(spec.ActiveSkill != null){
				ActiveSkillSpec = FennoDexApplication.getSpecItem<ISkill>(spec.ActiveSkill);
			}
		}

	}
	
	public override void run(){
		if (fsm != null) {
			fsm.run();
		}
	}

	public override void popState(string name)
	{
		fsm.popState ( name );
	}

	public override State getCurState()
	{
		return fsm.getCurState();
	}
	
	public override void clearState()
	{
		fsm.clearState();
	}
	
	public override void removeAllBuff(){
		// Iterating over a copy keeps the loop independent of any change that buff.destroy makes
		// to buffTable.
		BuffController[] buffList = buffTable.ToArray();
		for(int i=0 ; i<buffList.Length ; i++)
		{
			BuffController buff = buffList[i];
			buff.destroy();
		}
	}
	
	/// <summary>
	/// Types are 1-based, so type 1 reads index 0. The result is base times (1 + percent) plus
	/// fixed: base 100, percent 0.2 and fixed 5 give 125.
	/// </summary>
	public override float getBattleProperty(int type){
		return battleProperty[type-1] * (1 + percentBattle[type-1]) + fixedBattle[type-1];
	}
	
	public override float getElementProperty(int type){
		return elementProperty[type-1] * (1 + percentElement[type-1]) + fixedElement[type-1];
	}
	
	public override float getExtendProperty(int type){
		return extendProperty[type-1] * (1 + percentExtend[type-1]) + fixedExtend[type-1];
	}
	
	public float getQuality () {
		float quality = spec.Quality;
		return quality;
	}
	
	public void calculateProperty(){
		// Recomputes every property array from data. Values are copied by index into the
		// controller's arrays, so no Lua array may be longer than its target.
		float[] heroBattleAttribute = LuaUtil.getBattleAttribute(data, string.Empty);
		
		float[] heroElementAttribute = LuaUtil.getElementAttribute(data);
		
		float[] heroExtendAttribute = LuaUtil.getExtendAttribute(data, string.Empty);
		
		for(int j = 0 ; j < heroBattleAttribute.Length ; j++){
			
			battleProperty[j] = heroBattleAttribute[j];
		}
		
		//上阵时进行天赋计算
		if (ctrlRoot is BattlePVPController && spec.Job == 1) {
			// Only in a BattlePVPController and only for Job 1, index 2 of battleProperty is
			// scaled by 1 plus the value of the constant-4 spec; a value of 0.1 turns 200 into
			// 220.
			IConstant tankAttackConstant = FennoDexApplication.getSpecItem<IConstant>("constant-4");
			battleProperty[2] *= 1 + tankAttackConstant.Value;
		}
		
		for(int k = 0 ; k < heroElementAttribute.Length ; k++){
			elementProperty[k] = heroElementAttribute[k];
		}
		for(int l = 0 ; l < heroExtendAttribute.Length ; l++){
			extendProperty[l] = heroExtendAttribute[l];
		}
		
		// curBattle starts as a full copy of battleProperty, taken after the Job adjustment, so
		// current values include it.
		for(int m = 0 ; m < battleProperty.Length ; m++){
			curBattle[m] = battleProperty[m];
		}
		
		// In a BattlePVEWorldController, indices 2 and 3 are set from the full property (with
		// percent and fixed bonuses) times the remaining fraction in data. For example, property 3
		// at 1000 with RemainHpPercent 0.4 gives 400.
		if (ctrlRoot is BattlePVEWorldController) {
			curBattle[2] = (float)(getBattleProperty(3) * data.RemainHpPercent);
			curBattle[3] = (float)(getBattleProperty(4) * data.RemainMpPercent);
		}
		// normalExpand is property 1 times spec.Mp, and its fixed and percent modifiers are reset
		// to 0 on each recalculation.
		normalExpand = getBattleProperty(1) * spec.Mp;
		fixedNormalExpand = 0;
		percentNormalExpand = 0;
		
	}
	
	public virtual void disAppearFinish(){
		
	}
		
	protected virtual void loadEquip(){	
		// Collects element ids for the figure. It uses the equipment in data when there is any,
		// and otherwise the spec's default Equip list, then adds the spec's Face ids. Empty and
		// "null" ids are skipped throughout.
		List<string> elementIdList = new List<string>();
		if (data != null && data.Equip.Count != 0) {
			List<c.DEquip> equipList = data.Equip;
			
			if(equipList != null){
				
				for(int i = 0 ; i < equipList.Count ; i++){
					
					c.DEquip eachEquip = equipList[i];
					
					string equipID = eachEquip.RefId;
					
					IEquip equipData = FennoDexApplication.getSpecItem<IEquip>(equipID); 
					
					if(equipData != null){
					
						foreach(string tempID in equipData.ElementId){
							if( 
								!tempID.Equals( string.Empty ) 
								&& !tempID.Equals( "null" )
							){
								elementIdList.Add(tempID);
							}
						}
					}
				}
			}
			
			// In this branch the figure is updated only when spec is set.
			if( spec != null ){
				foreach( string id in spec.Face ){
					if(
						!id.Equals( string.Empty ) 
						&& !id.Equals ( "null" ) 
					){
						elementIdList.Add ( id );
					}
				}
				avatorCtrl.updateRoleAvator ( elementIdList );
			}
			
		} else if (data != null) {
			// With no equipment in data, the hero spec's own Equip ids are looked up, and "null"
			// entries are skipped before the lookup.
			IHero specData = FennoDexApplication.getSpecItem<IHero>(data.RefId); 
			
			string[] equipList = specData.Equip;
			
			if(equipList != null){
				
				foreach(string eachEquip in equipList){
					if ( eachEquip.Equals("null") ) {
						continue;
					}
					IEquip equipData = FennoDexApplication.getSpecItem<IEquip>(eachEquip); 
					
					if(equipData != null){
					
						foreach(string tempID in equipData.ElementId){
							if( 
								!tempID.Equals( string.Empty ) 
								&& !tempID.Equals( "null" )
							){
								elementIdList.Add(tempID);
							}
						}
					}
				}
			}
			
			foreach( string id in spec.Face ){
				if(
					!id.Equals( string.Empty ) 
					&& !id.Equals ( "null" ) 
				){
					elementIdList.Add ( id );
				}
			}
			avatorCtrl.updateRoleAvator ( elementIdList );
		}
	}
	
	protected override void onReload(){
		
		State curState = fsm.getCurState();
		
		// A figure is fetched only when none is held and the hero is not in the DIE state. When
		// neither holds, the smoke replay still runs and Loaded is still set.
		if (avator == null) {
			if (curState == null || ! curState.name.Equals("DIE") ) {
				avator = CacheManager.loadGameObject( "Global", "RA" );
				// With no free role figure, Loaded stays false and the next reload tries again.
				if (avator == null) {
					return;
				}
				avatorCtrl = avator.GetComponent<RoleAvatorController>();
				// The controller is configured before loadEquip and the turn calls, which act
				// through avatorCtrl.
				avatorCtrl.baseAnimation = baseAnimation;
				avatorCtrl.rate = rate;				
				avator.initGameObject ( transform, "RA" );
				avatorCtrl.exchangeLayer ( avator, gameObject.layer );
				avatorCtrl.animationCallback = handleAnimationEvent;
				loadEquip();
				avatorCtrl.getComponent ( "A-MO-1" ).SetActive ( false );
				animationObj = avatorCtrl.getAnimationObject();
				if ( isRight ) {
					avatorCtrl.turnRightImpl();
				} else {
					avatorCtrl.turnLeftImpl();
				}
				// A remembered looping sound restarts on the new figure, looping with 1f.
				if (toBePlaySound != null) {
					AudioManager.instance.playSound(toBePlaySound, avatorCtrl.gameObject, true, 1f);
				}
				
			}
		}
		// Run smoke requested while the figure was missing is created here.
		if (isSmokePlaying) {
			playRunSmoke();
		}
		Loaded = true;
	}
	
	protected override void onUnload() {
		// Both pooled objects go back to the Global cache under their names; Loaded is cleared
		// only when a figure was held.
		if (runSmoke != null) {
			CacheManager.unloadGameObject("Global", runSmoke.name, runSmoke);
			runSmoke = null;
		}
		
		if(avator != null){
			CacheManager.unloadGameObject("Global", avator.name, avator);
			avator = null;
			avatorCtrl = null;
			animationObj = null;
			Loaded = false;
		}
	}
	
	public override void modifyBattleProperty(int propertyType, float val, bool critical){
		
		Debug.Log( "----------- ModifyBattleProperty ------------" );
		
		Debug.Log( "BeHiter is " + spec.Id );
		
		Debug.Log( "Property type is " + propertyType );
		
		Debug.Log( "Value is " + val );
		
		Debug.Log( "Critical is " + critical );
		
		Debug.Log( "----------- ModifyBattleProperty ------------" );

		// Adds val to the current value of the 1-based type and clamps it to the range 0 to base.
		// With current 80 and base 100, val 50 gives 100 and val -90 gives 0.
		curBattle[propertyType-1] = curBattle[propertyType-1] + val;
		
		if ( curBattle[propertyType-1] < 0 ) {
			curBattle[propertyType-1] = 0;
		} else if ( curBattle[propertyType-1] > battleProperty[propertyType-1] ) {
			curBattle[propertyType-1] = battleProperty[propertyType-1];
		}
	}
	
	private void handleAnimationEvent ( string eve ) {
		// Events that arrive while the current state is not a HeroState are dropped.
		HeroState curState = fsm.getCurState() as HeroState;
		if(curState != null){
			curState.handleAnimationEvent( eve );
		}
	}
	
	public void playRunSmoke() {
		isSmokePlaying = true;
		// Without a figure only the flag is set, and onReload calls back in once the figure
		// exists.
		if (avator == null) {
			return;
		}
		// The smoke object is created once, placed under the figure's ae-3 component, and reused
		// on later calls.
		if (runSmoke == null) {
			runSmoke = CacheManager.loadGameObject("Global", "PaoYan");
			Transform t = avatorCtrl.getComponent("ae-3").transform;
			runSmoke.initGameObject(t, "PaoYan");
		}
		runSmoke.SetActive (true);
		tk2dSpriteAnimator anim = runSmoke.GetComponentInChildren<tk2dSpriteAnimator>();
		if (anim != null) {
			anim.Play();
		}
	}
	
	public void stopRunSmoke() {
		isSmokePlaying = false;
		// When no smoke exists or it is already inactive, nothing is stopped, but the flag is
		// still cleared.
		if (runSmoke == null || !runSmoke.activeSelf) {
			return;
		}
		tk2dSpriteAnimator anim = runSmoke.GetComponentInChildren<tk2dSpriteAnimator>();
		if (anim != null) {
			anim.StopAndResetFrame();
		}
		runSmoke.SetActive (false);
	}
}
