/*
 * Base class for battle roles. It holds the IPropertyObject property arrays, the buff list, facing
 * and animation settings that are forwarded to a RoleAvatorController, and a static table mapping
 * attack effect names to avatar anchor names. Damage, buff and state machine members here are
 * virtual and empty or return 0, for subclasses to override. onBeAttacked and onBeKilled raise the
 * public events, and onBeAttacked also notifies the attacker's buffs. Facing and animation changes
 * made before an avatar is loaded are stored and only reach the avatar once animationObj is set.
 */
using System;
using FennoDex.Controller;
using FennoDex.Util;
using LitJson;
using FennoDex.StateMachine;
using FennoDex.Application;
using System.Collections.Generic;
using FennoDex.Cache;
using UnityEngine;

public class RoleController : ReloadableController, IPropertyObject {

    public delegate void beAttackedHandler(RoleController who, RoleController attacker);
    public event beAttackedHandler beAttackedEvent;
    public delegate void beKilledHandler();
    public event beKilledHandler beKilledEvent;
    /// <summary>
    /// Maps an effect name to the name of the avatar anchor where it is attached. For example,
    /// SkillBallController looks up "beat-3" here and gets "ae-3".
    /// </summary>
    public static Dictionary<string, string> AttackAnchorTable=null;
    // State names as the controllers' pushState takes them and getCurStateName returns them.
    public const string STATE_NORMAL = "NORMAL", STATE_ATTACK = "ATTACK", STATE_RUN = "RUN", STATE_SKILL = "SKILL", STATE_DIE = "DIE",
        STATE_VICTORY = "Victory", STATE_BEGIN = "Begin", STATE_CHASE_ATTACK = "CHASE_ATTACK", STATE_MOVE_ATTACK = "MOVE_ATTACK";



    /// <summary>
    /// Null until a subclass loads the avatar. While it is null, turning and animation changes are
    /// only stored on this object.
    /// </summary>
    protected GameObject animationObj;

    protected void onBeAttacked(RoleController who, RoleController attacker)
    {
        if (beAttackedEvent != null)
        {
            beAttackedEvent(who, attacker);
        }
        // The attacker's buffs hear of the hit it has landed (BuffRecoveryController).
        if (attacker != null)
        {
            // ToArray iterates a snapshot, so a buff's onHit can add or remove buffs without
            // breaking the loop, which a List changed during foreach would throw on.
            foreach (BuffController buff in attacker.buffTable.ToArray())
            {
                buff.onHit(who);
            }
        }
    }

    protected void onBeKilled()
    {
        if (beKilledEvent != null)
        {
            beKilledEvent();
        }
    }

    public RoleController()
    {
        // Only the first constructed role fills the shared table; later instances skip it, so Add
        // never meets a duplicate key.
        if (AttackAnchorTable == null)
        {
            AttackAnchorTable = new Dictionary<string, string>();
            AttackAnchorTable.Add("beat-1", "ae-2");
            AttackAnchorTable.Add("beat-2", "ae-2");
            AttackAnchorTable.Add("beat-3", "ae-3");
            AttackAnchorTable.Add("beat-4", "ae-2");
            AttackAnchorTable.Add("beat-5", "ae-2");
            AttackAnchorTable.Add("beat-phy", "ae-2");
            AttackAnchorTable.Add("beat-rec", "ae-3");
            AttackAnchorTable.Add("emit-1", "ae-4");
            AttackAnchorTable.Add("emit-2", "ae-4");
            AttackAnchorTable.Add("emit-3", "ae-4");
            AttackAnchorTable.Add("emit-4", "ae-4");
            AttackAnchorTable.Add("emit-5", "ae-4");
            AttackAnchorTable.Add("emit-phy", "ae-3");
            AttackAnchorTable.Add("emit-rec", "ae-4");
        }

        //IPropertyObject attrib
        battleProperty = new float[6];
        elementProperty = new float[5];
        extendProperty = new float[15];
        curBattle = new float[6];
        fixedBattle = new float[6];
        percentBattle = new float[6];
        fixedElement = new float[5];
        percentElement = new float[5];
        fixedExtend = new float[15];
        percentExtend = new float[15];

        // Each role gets its own buff list, which onBeAttacked reads on the attacker's side.
        buffTable = new List<BuffController>();
    }

    //IPropertyObject attrib
    public float[] extendProperty { get; set; }
    public float[] elementProperty { get; set; }
    public float[] battleProperty { get; set; }
    public float[] curBattle { get; set; }
    public float[] percentBattle { get; set; }
    public float[] fixedBattle { get; set; }
    public float[] percentElement { get; set; }
    public float[] fixedElement { get; set; }
    public float[] percentExtend { get; set; }
    public float[] fixedExtend { get; set; }
    public float normalExpand { get; set; }
    public float percentNormalExpand { get; set; }
    public float fixedNormalExpand { get; set; }
    public float fixedAttackTime { get; set; }

    public List<BuffController> buffTable { get; set; }

    public SceneController ctrlRoot { get; set;}
    public RoleAvatorController avatorCtrl { get; set; }

    public bool isRight { get; set; }
    public bool isPhysics{get;set;}
    public bool isSpells{get;set;}
    public bool isSkills{get;set;}
    public bool isBuff{get;set;}
    public float rate { get; set; }
    public bool isForeGround { get; set; }
    public int index { get; set; }

    public string baseAnimation { get; set; }
    public RoleController curTargetCtrl { get; set; }

    public virtual void turnRight(){
        // Acts only on a real change of facing. The rate is pushed to the avatar before turning so
        // the turn plays at the current speed.
        if (!isRight)
        {
            if (animationObj != null)
            {
                avatorCtrl.rate = rate;
                avatorCtrl.turnRightImpl();
            }
            isRight = true;
        }
    }
    public virtual void turnLeft(){
        if (isRight)
        {
            if (animationObj != null)
            {
                avatorCtrl.rate = rate;
                avatorCtrl.turnLeftImpl();
            }
            isRight = false;
        }
    }

    //设置基础模型动画和播放速度
    public void setBaseAnimation(string name, float rate = 1f)
    {
        // Right-facing roles play the "_L" variant, so "idle" becomes "idle_L". The suffix is
        // chosen only here; turning afterwards does not rename baseAnimation.
        if (isRight)
        {
            name += "_L";
        }

        // A negative rate falls back to 1; a rate of 0 is kept.
        if (rate < 0)
        {
            rate = 1f;
        }

        // Stored even without a loaded avatar, so a later load, such as
        // SkyMonsterController.onReload, can apply the name and rate.
        this.rate = rate;
        baseAnimation = name;
        if (animationObj != null)
        {
            avatorCtrl.rate = this.rate;
            avatorCtrl.baseAnimation = name;
            avatorCtrl.playAnimation();
        }
    }

    public virtual void attachBuff(com.model.bean.game.spec.IBuff buffSpec, int lv, RoleController origCtrl, bool isActive = true, int consumeBubbleNum = 1)
    {    }
    public virtual void removeAllBuff()
    {    }
    public virtual void onRemoveBuff(int id)
    {    }

    //暂停角色特效播放
    public void pause(bool isPause)
    {
        if (isPause)
        {
            if (animationObj != null)
            {
                // Every SkillEffectController under the avatar, nested ones included, is paused or
                // resumed together. Without a loaded avatar this does nothing.
                SkillEffectController[] ctrls = animationObj.GetComponentsInChildren<SkillEffectController>();
                foreach (SkillEffectController ctrl in ctrls)
                {
                    ctrl.pause();
                }
            }
        }
        else
        {
            if (animationObj != null)
            {
                SkillEffectController[] ctrls = animationObj.GetComponentsInChildren<SkillEffectController>();
                foreach (SkillEffectController ctrl in ctrls)
                {
                    ctrl.resume();
                }
            }
        }
    }

    //IPropertyObject attrib


    public virtual float getBattleProperty(int type){
        // The base role has no properties and reports 0 for every type.
        return 0;
    }
    public virtual float getElementProperty(int type){
        return 0;
    }
    public virtual float getExtendProperty(int type){
        return 0;
    }


    //伤害计算公式
    public virtual float battleHurtFormula(RoleController target, out bool isCritical)
    {
        // The base formula does no damage and never reports a critical hit.
        isCritical = false;
        return 0;
    }
    //技能伤害计算
    public virtual float skillHurtFormula(com.model.bean.game.spec.ISkill skillSpec, RoleController target, float hurtRate)
    { return 0; }
    
    //特效的作用公式
    public virtual void modifyBattleProperty(int propertyType, float val, bool critical)
    {
    }

    public virtual void beHit(IPropertyObject ctrl, float hurt, bool critical, AttackType attackType)
    {

    }

    public virtual void beHitImpl(IPropertyObject ctrl, float hurt, bool critical)
    {

    }

    //-------------------------fsm----------------

    public virtual void pushState(string state, Dictionary<string, System.Object> param = null, bool immediate = true)
    { }

    public virtual void run()
    { }

    public virtual void popState(string name)
    { }

    public virtual State getCurState()
    {
        return null;
    }

    public string getCurStateName()
    {
        // Returns the text "null" when there is no state, so callers can compare names such as
        // "DIE" without a null check.
        string str = "null";
        if (getCurState() != null)
        {
            str = getCurState().name;
        }
        return str;
    }


    public virtual void clearState()
    {
    }

    public virtual void foreGround()
    {
    }

    public virtual void backGround()
    {
    }

}
