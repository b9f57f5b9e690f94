/*
 * A projectile effect that deals damage when its motion finishes. handleMotionFinished plays a hit
 * effect on the target's anchor, works out the damage and passes it to the target's beHit. Heroes
 * of type HomeHeroController use a formula built from quality, star, level, equipment and
 * elements; other heroes use battleHurtFormula. The ball then returns itself to its effect cache,
 * or to the "Global" CacheManager cache when it has no cacheCtrl. Update removes balls whose
 * target dies before impact, except after a HomeHeroController hit.
 */
using System;
using System.Collections.Generic;
using FennoDex.Cache;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;
using UnityEngine;

public class SkillBallController : SkillEffectController
{
    public RoleController origCtrl { get; set; }
    public RoleController targetCtrl { get; set; }

    /// <summary>
    /// Set only inside handleMotionFinished, for home-city attackers; once set, Update stops
    /// checking the target.
    /// </summary>
    HomeHeroController homeHeroCtrl = null;//主城英雄控制

    /// <summary>
    /// Holds the dungeon spec found for the hero's DungeonId. Being a field, it keeps its value
    /// between calls.
    /// </summary>
    IDungeon dunSpec = null;
    public override void handleMotionFinished(){
        // Without both an origin and a target, the ball is only returned to its cache and no
        // damage is dealt.
        if (origCtrl == null || targetCtrl == null) {
            if (cacheCtrl == null)
            {
                CacheManager.unloadGameObject("Global", gameObject.name, gameObject);
            }
            else {
                cacheCtrl.removeEffect(gameObject.name, gameObject);
            }
            return;
        }
        HeroController heroCtrl = origCtrl as HeroController;
        float hurt = 0;
        bool isCritical = false;
        // The cast throws if "isFriendHome" is not in Variables. It selects which dungeon list is
        // searched below.
        bool isFHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        //命中特效
        if (targetCtrl.avatorCtrl != null && targetCtrl.curBattle[(int)BattlePropertyType.HP] > 0 && !targetCtrl.getCurStateName().Equals("DIE"))
        {
            string emitName = "beat-" + heroCtrl.giftType;
            // The Dictionary indexer throws KeyNotFoundException when "beat-" plus giftType has no
            // entry in the anchor table.
            Transform anchor = targetCtrl.avatorCtrl.getComponent(RoleController.AttackAnchorTable[emitName]).transform;
            GameObject beatEmitEffectObj = heroCtrl.avatorCtrl.loadCacheEffect(emitName);
            if (beatEmitEffectObj != null)
            {
                LuaUtil.initGameObject(beatEmitEffectObj, anchor, emitName);

                SkillEffectController beatEmitEffectCtrl = beatEmitEffectObj.GetComponent<SkillEffectController>();
                beatEmitEffectCtrl.cacheCtrl = heroCtrl.avatorCtrl;
                beatEmitEffectCtrl.play(false);
            }
        }

        // Home-city heroes use their own damage formula built from quality, star, level, equipment
        // and elements. This branch computes hurt as a positive amount and applies it to beHit as
        // a negative HP change, as battleHurtFormula returns it.
        if (origCtrl is HomeHeroController)
        {
            homeHeroCtrl = origCtrl as HomeHeroController;

            List<DEquip> equipList=heroCtrl.data.Equip;
            string gift = heroCtrl.spec.Gift;
            int[] elements = heroCtrl.spec.ElementProperty;

            // Starts as the hero's DungeonId and becomes the matching dungeon's RefId, and the
            // gift comparison below uses it.
            string dungeonRef = heroCtrl.data.DungeonId;
            float totalElement = 0f;

            int baseHurt = 5;

            float giftHurt = 0;

            if(heroCtrl.data.DungeonId!=null && !heroCtrl.data.DungeonId.Equals(string.Empty))
            {
                List<DDungeon> dungeons = HomeController.getDungeonList(isFHome);
                foreach (DDungeon item in dungeons)
                {
                    if (item.Id_I.Equals(heroCtrl.data.DungeonId))
                    {
                        dunSpec = FennoDexApplication.getSpecItem<IDungeon>(item.RefId);
                        dungeonRef = item.RefId;
                        break;
                    }
                }
            }
            for (int i = 1; i <= 5; i++)
            {
                totalElement = totalElement + heroCtrl.getElementProperty(i);
                // With no dungeon spec the loop stops after the first element, so totalElement
                // then holds element 1 only.
                if(dunSpec==null)
                {
                    break;
                }
                // The element numbered Attribute-1 is added a second time through giftHurt. For
                // example, Attribute 3 counts element 2 twice; Attribute values outside 2–6 match
                // no element.
                int preAttribute = dunSpec.Attribute - 1;
                if (i == preAttribute)
                {
                    giftHurt = heroCtrl.getElementProperty(i);
                }
                
            }
            int giftType = heroCtrl.giftDungeon.Attribute;
            float giftElementVal = heroCtrl.getElementProperty(giftType);
            // When the hero's gift equals the dungeon reference, the rounded base damage is
            // multiplied by 4.
            if (gift.Equals(dungeonRef))
            {
                // Example: quality 3, star 2, level 16, one equip, totalElement+giftHurt 2 gives
                // (10+2+2)*1.2*1.2=20.16. That rounds up to 21, and the gift case gives 84.
                // GIFT_HURT is added after rounding.
                int giftAHurt = 4 * Mathf.CeilToInt(((baseHurt * (homeHeroCtrl.spec.Quality - 1) + heroCtrl.data.Star + Mathf.Sqrt(heroCtrl.data.Level) * 0.5f) * (1 + equipList.Count * 0.2f) * (1f + (totalElement + giftHurt) * 0.1f)));
                hurt = giftAHurt + heroCtrl.getExtendProperty((int)ExtendPropertyType.GIFT_HURT);
            }
            else
            {
                int normalBeat = Mathf.CeilToInt((baseHurt * (homeHeroCtrl.spec.Quality - 1) + heroCtrl.data.Star + Mathf.Sqrt(heroCtrl.data.Level) * 0.5f) * (1 + equipList.Count * 0.2f) * (1f + (totalElement + giftHurt) * 0.1f));
                hurt = normalBeat  + heroCtrl.getExtendProperty((int)ExtendPropertyType.GIFT_HURT);
            }
            // A dungeon buff or assist doubles the damage and marks it as critical.
            if (homeHeroCtrl.isInDungeonBuff||homeHeroCtrl.isAssist)
            {
                isCritical = true;
                hurt = hurt * 2;
            }
            targetCtrl.beHit(heroCtrl, -hurt, isCritical, AttackType.NORMAL_ATTACK);

        }
        else {
            // Non-home heroes pass the formula's result to beHit unchanged.
            hurt = heroCtrl.battleHurtFormula(targetCtrl, out isCritical);
            targetCtrl.beHit(heroCtrl, hurt,isCritical,AttackType.NORMAL_ATTACK);
        }
        heroCtrl.playSound(heroCtrl.giftType + "-beat", false);



        if (cacheCtrl == null)
        {
            CacheManager.unloadGameObject("Global", gameObject.name, gameObject);
        }
        else
        {
            cacheCtrl.removeEffect(gameObject.name, gameObject);
        }
    }

    protected void Update()
    {
        // Home-hero balls skip the death check and stay alive until their motion finishes.
        base.Update();
        if (homeHeroCtrl != null)
        {
            return;
        }
        // Other balls are removed as soon as their target has no HP left or is in the "DIE" state,
        // so they never land on a dead role.
        if (targetCtrl.curBattle[(int)BattlePropertyType.HP] <= 0 || targetCtrl.getCurStateName().Equals("DIE"))
        {
            if (cacheCtrl == null)
            {
                CacheManager.unloadGameObject("Global", gameObject.name, gameObject);
            }
            else
            {
                cacheCtrl.removeEffect(gameObject.name, gameObject);
            }
        }
    }
}
