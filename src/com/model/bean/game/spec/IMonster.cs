/*
 * Plain record of one monster's battle settings with no methods; it shares TimeStartAI, TimeLimit,
 * SkillInterval, ExtendProperty, Animation and AttackSpeed with IKingdom but has no common base
 * with it.
 */
using System;

namespace com.model.bean.game.spec
{
    public class IMonster
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public int Idx { get; set; }
        public int Volume { get; set; }
        /// <summary>
        /// Declared as int rather than bool, so any integer can be stored.
        /// </summary>
        public int IsBoss { get; set; }
        public string Animation { get; set; }
        public int AttackTimes { get; set; }
        public float HurtPercent { get; set; }
        public int TimeStartAI { get; set; }
        public int TimeLimit { get; set; }
        public int[] SkillInterval { get; set; }
        public string[] SkillList { get; set; }
        public string[] NewSkillList { get; set; }
        public int[] BattleProperty { get; set; }
        public float[] ExtendProperty { get; set; }
        public float AttackSpeed { get; set; }
        public int MonsterFightForce { get; set; }
    }
}
