/*
 * Lazily created singleton that computes equipment figures from a DEquip and the equipment spec
 * looked up by its RefId. It provides quality-upgrade prices, battle properties from combined
 * level and quality, and accumulated quality extensions from IEquipAdvanced entries keyed
 * "job-type-quality". getNewBattleProperty instead takes a spec directly and returns its base
 * properties.
 */
using System;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Util;

using DEquip = com.model.thrift.game.DEquip;


namespace FennoDex.UI
{
    public class Reinforcement
    {
        public Reinforcement() { }

        private static Reinforcement _instance = null;

        public static Reinforcement Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Reinforcement();
                    // Registered in the application's Singletons on first creation only.
                    FennoDexApplication.Instance.Singletons.Add("Reinforcement", _instance);
                }
                return _instance;
            }
        }

        /// <summary>
        /// 强化品级升级价格
        /// </summary>
        public int[] getQualityPrice(DEquip equip)
        {
            String refId = equip.RefId;
            int quality = equip.Quality;
            com.model.bean.game.spec.IEquip spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(refId);
            int[] price = spec.QualityPrice;
            int[] priceIncreae = spec.QualityPriceIncreae;

            int[] ret = new int[price.Length];
            for (int i = 0; i < price.Length; i++)
            {
                // Linear per index: price 100, increase 20 and quality 3 give 160. priceIncreae
                // must be at least as long as price.
                ret[i] = price[i] + quality * priceIncreae[i];
            }

            return ret;
        }

        /// <summary>
        /// 强化升星价格
        /// </summary>
        public int[] getStarUpPrice(DEquip equip)
        {
            int[] ret = new int[7];

            return ret;
        }

        /// <summary>
        /// 强化属性=基础属性+等级属性+品质属性
        /// 等级属性=(基础属性+服务器设置的增幅属性)*当前等级
        /// 品质属性=(基础属性+服务器设置的增幅属性)*当前品质等级
        /// 服务器设置的增幅属性：
        /// 	读取表1-10的增幅，表11-20的二次增幅
        /// 	累加方法：
        /// 	表1-10的属性*10*(等级数)
        /// 	表11-20的额外属性(最终属性-表1-10的属性)*(等级-10)
        /// 	最终属性为：表11-20基础属性+服务器设置的增幅属性
        /// </summary>
        public int[] getBattleProperty(DEquip equip)
        {
            String refId = equip.RefId;
            int level = equip.Level;
            int quality = equip.Quality;
            int star = equip.Star;
            com.model.thrift.global.DGlobalProfile dgp = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
            com.model.bean.game.spec.IEquip spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(refId);

            float[] battleProperty = spec.BattleProperty;
            float[] battleIncrease = spec.BattleIncrease;
            float[] battleIncreaseTen = spec.BattleIncreaseTen;
            float[] tmp = new float[battleProperty.Length];
            int[] ret = new int[battleProperty.Length];

            // Quality counts as whole blocks of levels: limit 10, quality 2 and level 3 give
            // totalLevel 23.
            int totalLevel = dgp.EquipQualityLimit * quality + level;


            if (totalLevel != 0)
            {
                // Integer division counts completed tiers of 10: 23 gives (23-1)/10 = 2.
                int multiple = (totalLevel - 1) / 10;
                for (int i = 0; i < battleProperty.Length; i++)
                {
                    // The BattleIncreaseTen factor equals the sum of (totalLevel - 10k) for k =
                    // 1..multiple; for 23 that is 13 + 3 = 16. Example: base 50, increase 2, ten 1
                    // and quality 2 give 50 + 46 + 16 + 40 = 152.
                    tmp[i] = battleProperty[i] +
                    		//等级基础加成
                        (battleIncrease[i] * totalLevel + battleIncreaseTen[i] *
                        (totalLevel * multiple - 5 * multiple * multiple - 5 * multiple))
                        + equip.Quality * spec.BattleIncrease[i] * 10; //品质
                }
            }
            else
            {
                for (int i = 0; i < battleProperty.Length; i++)
                {
                    tmp[i] = battleProperty[i];
                }
            }

            for (int i = 0; i < tmp.Length; i++)
            {
                // The cast truncates toward zero, so 152.9 becomes 152.
                ret[i] = (int)tmp[i];
            }
            return ret;
        }

        public float[] getBattleExtend(DEquip equip)
        {
            com.model.thrift.global.DGlobalProfile dgp = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;

            String refId = equip.RefId;
            int level = equip.Level;
            int quality = equip.Quality;
            int star = equip.Star;
            com.model.bean.game.spec.IEquip spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(refId);
            String key = spec.Job + "-" + spec.Type + "-" + equip.Quality;
            com.model.bean.game.spec.IEquipAdvanced ead = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquipAdvanced>(key);
            float[] ret = null;

            // When an entry exists for the equipment's current quality, each index sums the values
            // from qualities 1 up to the current one. For quality 3 that is the "job-type-1", "-2"
            // and "-3" entries, and the array length comes from the current entry.
            if (ead != null)
            {
                float[] extendAdvanced = ead.QualityExtendAdvanced;
                ret = new float[extendAdvanced.Length];

                for (int i = 0; i < extendAdvanced.Length; i++)
                {
                    for (int tmp = 1; tmp <= quality; tmp++)
                    {
                        String key2 = spec.Job + "-" + spec.Type + "-" + tmp;
                        com.model.bean.game.spec.IEquipAdvanced ead2 = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquipAdvanced>(key2);
                        ret[i] += ead2.QualityExtendAdvanced[i];
                    }
                }
            }
            else
            {
                // Without an entry for the current quality, the result is all zeros, sized from
                // the first IEquipAdvanced entry enumerated.
                Dictionary<string, Object>.ValueCollection values = FennoDexApplication.getAllSpecItem<com.model.bean.game.spec.IEquipAdvanced>();
                Dictionary<string, Object>.ValueCollection.Enumerator testEnum = values.GetEnumerator();
                testEnum.MoveNext();

                com.model.bean.game.spec.IEquipAdvanced o = testEnum.Current as com.model.bean.game.spec.IEquipAdvanced;
                ret = new float[o.QualityExtendAdvanced.Length];
                for (int q = 0; q < o.QualityExtendAdvanced.Length; q++)
                {
                    ret[q] = 0f;
                }

            }

            return ret;
        }
        
        public float[] getNewBattleProperty(com.model.bean.game.spec.IEquip equip)
        {
            // The spec is looked up again by its own Id, and a fresh copy of its base
            // BattleProperty is returned with no level or quality bonus.
            String refId = equip.Id;
            int level = 0;
            com.model.bean.game.spec.IEquip spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(refId);
            
            
            float[] battleProperty = spec.BattleProperty;
            float[] tmp = new float[battleProperty.Length];
            
            
            
            for (int i = 0; i < battleProperty.Length; i++)
            {
                tmp[i] = battleProperty[i];
            }
            
            return tmp;
        }
    }
}
