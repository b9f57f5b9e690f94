/*
 * Extends the equipment icon with a badge, canUP1, that marks equipment that can currently be
 * reinforced or refined. setInfo first runs the base icon setup. Equipment whose HeroId matches a
 * hero in "HeroBagList" hides the badge and stops there. In the "Home" and "PvpScene" scenes, the
 * method reads gems, props, profiles and "HeroList" and derives the overall reinforcement level.
 * It sets isCanQh and isCanJL from spec costs and holdings and writes two PlayerPrefs flags. It
 * shows the badge when any of three flags is set and rootName is "UIHeroInfo_now". In other scenes
 * the badge is left as it was.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.@global;
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.UI;
using com.model.bean.game.spec;

public class UIInfoEquipIconController : UIEquipIconController
{

    public GameObject canUP1;

    public override void setInfo(DEquip equipData, IEquip equipSpec)
    {
        base.setInfo(equipData, equipSpec);
        string currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
        DHero currentHeroInfo = LuaUtil.getValueWithIdFromList(heroList, "Id_I", equipData.HeroId) as DHero;
        // Equipment worn by a hero found in "HeroBagList" never shows the badge.
        if (currentHeroInfo != null)
        {
            canUP1.SetActive(false);
            return;
        }

        if (currentScene.Equals("Home") || currentScene.Equals("PvpScene"))
        {
            List<DGem> gemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
            List<DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;

            DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

            List<DHero> heroBagList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;

            DGlobalProfile globalProfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;


            // The overall level combines tier and level. EquipQualityLimit 10, Quality 2 and Level
            // 3 give 23, and the cap for that tier is 10 * (2 + 1) = 30.
            int qhLevel = equipData.Level + globalProfile.EquipQualityLimit * equipData.Quality;

            // heroData keeps its previous value when no hero id matches.
            foreach (DHero d in heroBagList)
            {
                if (d.Id_I.Equals(equipData.HeroId))
                {
                    heroData = d;
                    break;

                }
            }

            if (heroData != null)
            {
                IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
                // Costs for the next step come from the level-up spec keyed by qhLevel + 1, for
                // example "24".
                IEquipLevelUp equipLevelUp = FennoDexApplication.getSpecItem<IEquipLevelUp>((qhLevel + 1).ToString());


                string[] consumeProp = equipLevelUp.ConsumeProp;
                int[] price = equipLevelUp.ReinforcementPrice;


                int curStatusNum = 0;

                // Each entry is "refIdXcount". A "null" entry counts as met without the price and
                // level checks, so an empty or all-"null" list makes isCanQh true.
                for (int i = 0; i < consumeProp.Length; i++)
                {

                    if (!consumeProp[i].Equals("null"))
                    {
                        string[] temp = consumeProp[i].Split('X');
                        string refId = temp[0];
                        int temNum = int.Parse(temp[1]);

                        IGem gemSpec = FennoDexApplication.getSpecItem<IGem>(refId);

                        DGem currentGemInfo = null;

                        for (int ii = 0; ii < gemList.Count; ii++)
                        {
                            if (gemList[ii].RefId.Equals(gemSpec.Id))
                            {
                                currentGemInfo = gemList[ii];
                                break;
                            }
                        }



                        // A real entry is met only when all of these hold: there is enough of that
                        // gem, CurRes[0] covers price[0], qhLevel is below both the hero's level
                        // and ReinforcementUpMax, and qhLevel is not exactly at the tier cap.
                        if (currentGemInfo != null && currentGemInfo.GemNum >= temNum && currentGemInfo.GemNum >= temNum && currentGemInfo.GemNum != 0
                            && profile.CurRes[0] >= price[0] && qhLevel < heroData.Level && qhLevel < equipSpec.ReinforcementUpMax && qhLevel != globalProfile.EquipQualityLimit * (equipData.Quality + 1))
                        {
                            curStatusNum++;
                        }


                    }
                    else
                    {
                        curStatusNum++;
                    }





                }

                // isCanQh needs every entry to be met.
                if (curStatusNum == consumeProp.Length)
                {
                    isCanQh = true;
                }
                else
                {
                    isCanQh = false;
                }

                // Written to PlayerPrefs on every call, so the stored value reflects the last
                // equipment processed.
                if (qhLevel < equipSpec.ReinforcementUpMax && qhLevel != globalProfile.EquipQualityLimit * (equipData.Quality + 1))
                {
                    PlayerPrefs.SetInt("QiangHua", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("QiangHua", 2);
                }



                string[,] qualityNeeds = equipSpec.QualityNeeds;

                int hadNum = 0;
                int totalNum = 0;

                int[] jlprice = Reinforcement.Instance.getQualityPrice(equipData);

                // Refinement needs come from the QualityNeeds row for the current Quality. When
                // the equipment's quality equals the hero spec's, none are counted, totalNum stays
                // 0 and isCanJL ends false.
                if (equipData.Quality != heroSpec.Quality)
                {
                    for (int i = 0; i < qualityNeeds.GetLength(1); i++)
                    {
                        if (!qualityNeeds[equipData.Quality, i].Equals("null"))
                        {
                            bool isCantain = false;
                            // Entries are "refIdXcount" with a "gem-" or "prop-" prefix. Other
                            // prefixes still raise totalNum but never raise hadNum, so they block
                            // isCanJL.
                            string[] temp = qualityNeeds[equipData.Quality, i].Split('X');
                            string refId = temp[0];
                            int tempNum = int.Parse(temp[1]);

                            if (refId.StartsWith("gem-"))
                            {
                                IGem gemSpec = FennoDexApplication.getSpecItem<IGem>(refId);
                                foreach (DGem gem in gemList)
                                {
                                    if (gem.RefId.Equals(refId))
                                    {
                                        isCantain = true;
                                        // Only the first stack with a matching RefId is checked.
                                        if (gem.GemNum >= tempNum)
                                        {
                                            hadNum++;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (refId.StartsWith("prop-"))
                            {
                                IProp propSpec = FennoDexApplication.getSpecItem<IProp>(refId);
                                foreach (DProp prop in propList)
                                {
                                    if (prop.RefId.Equals(refId))
                                    {
                                        isCantain = true;
                                        if (prop.PropNum >= tempNum)
                                        {
                                            hadNum++;
                                        }
                                        break;
                                    }
                                }
                            }



                            totalNum++;
                        }
                    }
                }

                // Refining needs every requirement held, CurRes[0] of at least jlprice[0], and
                // qhLevel exactly at the tier cap, which is 30 in the example above.
                if (totalNum != 0 && hadNum == totalNum && profile.CurRes[0] >= jlprice[0] && qhLevel == globalProfile.EquipQualityLimit * (equipData.Quality + 1) && qhLevel % globalProfile.EquipQualityLimit == 0)
                {
                    isCanJL = true;
                }
                else
                {
                    isCanJL = false;
                }

                // Like QiangHua, this flag is overwritten by each call.
                if (qhLevel == globalProfile.EquipQualityLimit * (equipData.Quality + 1) && qhLevel % globalProfile.EquipQualityLimit == 0 && qhLevel <= equipSpec.ReinforcementUpMax)
                {
                    PlayerPrefs.SetInt("JingLian", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("JingLian", 2);
                }


            }
            // Any one of the three flags is enough to show the badge.
            if (isCanJL || isCanSX || isCanQh)
            {
                canUP1.SetActive(true);
            }
            else
            {
                canUP1.SetActive(false);
            }

            // On any screen whose rootName is not "UIHeroInfo_now", the badge stays hidden
            // whatever the flags say.
            if (!rootName.Equals("UIHeroInfo_now"))
            {
                canUP1.SetActive(false);
            }
        }
    }
}
