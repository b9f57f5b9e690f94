/*
 * Shows one shared tooltip for item icons: attachTip hooks a press handler onto an icon, and the
 * handler creates the tooltip prefab on first use and reuses it after that. While the icon is held
 * down, init picks one of four corner layouts and fills its name and description labels from the
 * "string" table in the config. The tooltip is then placed just above or below the pointer, and
 * releasing the press hides it. The item name chooses the text source. Equipment and skills work
 * out numbers that are formatted into the description, and other names map straight to text keys.
 */
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System;
using UnityEngine;

public class UITipsController : NormalController
{
    public GameObject LTTip;
    public GameObject LBTip;
    public GameObject RTTip;
    public GameObject RBTip;

    public UILabel LTItemNameLabel;
    public UILabel LTItemDescription;
    public UILabel LBItemNameLabel;
    public UILabel LBItemDescription;
    public UILabel RTItemNameLabel;
    public UILabel RTItemDescription;
    public UILabel RBItemNameLabel;
    public UILabel RBItemDescription;

    /// <summary>
    /// The single tooltip shared by every icon passed to attachTip. It stays null until the first
    /// press, and after that it is reused and only toggled active.
    /// </summary>
    private static UITipsController tipInstance;

    public static void attachTip(GameObject itemObj, string itemName, TipOrientation tipOrientation)
    {
        if (itemObj == null)
        {
            return;
        }
        // Each call adds one more handler to the icon's onPress. Attaching the same icon twice
        // runs the show and hide logic twice per press.
        UIEventListener.Get(itemObj).onPress += delegate(GameObject obj, bool isPressed)
        {
            if (isPressed)
            {
                // Loads the "UITips" asset from the "Global" bundle and parents it under the UI
                // root. Local position is set to zero and scale to one so the parent's transform
                // does not distort it.
                if (tipInstance == null)
                {
                    UnityEngine.Object res = ResourceManager.Instance.loadFromBundle("Global", "UITips");
                    GameObject obj1 = UnityEngine.Object.Instantiate(res) as GameObject;
                    obj1.transform.parent = UIManager.Instance.uiAttach;
                    obj1.transform.localPosition = Vector3.zero;
                    obj1.transform.localScale = Vector3.one;
                    tipInstance = obj1.GetComponent<UITipsController>();
                }
                tipInstance.gameObject.SetActive(true);
                // init runs before positioning so that only the chosen corner panel is visible
                // when the tooltip moves.
                tipInstance.init(itemName, tipOrientation);
                Vector3 position = Vector3.zero;
                // Top-anchored layouts (LT, RT) sit 50 screen pixels above the pointer, and bottom
                // ones 50 below. The tooltip therefore grows away from the finger instead of
                // covering it.
                if (tipOrientation == TipOrientation.TO_LT || tipOrientation == TipOrientation.TO_RT)
                {
                    position = Input.mousePosition + new Vector3(0, 50, 0);
                }
                else
                {
                    position = Input.mousePosition + new Vector3(0, -50, 0);
                }
                // Input.mousePosition is in screen pixels, so it goes through the UI camera to get
                // a world position for the transform.
                position = UIManager.Instance.MainUICamera.ScreenToWorldPoint(position);
                tipInstance.transform.position = position;

                if (itemObj == null)
                {
                    tipInstance.gameObject.SetActive(false);
                }
            }
            else
            {
                tipInstance.gameObject.SetActive(false);
            }
        };
    }

    /// <summary>
    /// Turns on exactly one of the four corner panels and takes its two labels. The text is then
    /// resolved by checking item-name prefixes in order, and the first match wins.
    /// </summary>
    public void init(string itemName, TipOrientation tipOrientation)
    {
        UILabel nameLabel = null;
        UILabel descriptionLabel = null;
        switch (tipOrientation)
        {
            case TipOrientation.TO_LT:
                LTTip.SetActive(true);
                LBTip.SetActive(false);
                RTTip.SetActive(false);
                RBTip.SetActive(false);
                nameLabel = LTItemNameLabel;
                descriptionLabel = LTItemDescription;
                break;
            case TipOrientation.TO_LB:
                LTTip.SetActive(false);
                LBTip.SetActive(true);
                RTTip.SetActive(false);
                RBTip.SetActive(false);
                nameLabel = LBItemNameLabel;
                descriptionLabel = LBItemDescription;
                break;
            case TipOrientation.TO_RT:
                LTTip.SetActive(false);
                LBTip.SetActive(false);
                RTTip.SetActive(true);
                RBTip.SetActive(false);
                nameLabel = RTItemNameLabel;
                descriptionLabel = RTItemDescription;
                break;
            case TipOrientation.TO_RB:
                LTTip.SetActive(false);
                LBTip.SetActive(false);
                RTTip.SetActive(false);
                RBTip.SetActive(true);
                nameLabel = RBItemNameLabel;
                descriptionLabel = RBItemDescription;
                break;
            // An orientation that matches no case falls back to the top-left layout.
            default:
                LTTip.SetActive(true);
                LBTip.SetActive(false);
                RTTip.SetActive(false);
                RBTip.SetActive(false);
                nameLabel = LTItemNameLabel;
                descriptionLabel = LTItemDescription;
                break;
        }
        // Every label text below is looked up in this config section by a dotted key.
        JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
        if (itemName.StartsWith("equip"))
        {
            IEquip equipInfo = FennoDexApplication.getSpecItem<IEquip>(itemName);
            // The first four values of the computed battle properties are cut to whole numbers and
            // passed as the four format arguments of the equipment description.
            float[] equipProperty = FennoDex.UI.Reinforcement.Instance.getNewBattleProperty(equipInfo);
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.equip.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, "ui.item.description.equip", (int)equipProperty[0], (int)equipProperty[1], (int)equipProperty[2], (int)equipProperty[3]);
        }
        else if (itemName.StartsWith("c-hero"))
        {
            // Substring(2) drops the leading "c-", so "c-heroA" is looked up as "heroA". The chip
            // suffix text is then added after the hero's name.
            itemName = itemName.Substring(2);
            nameLabel.text = string.Format("{0}{1}", JsonUtil.getString(stringData, string.Format("ui.hero.name.{0}", itemName)), JsonUtil.getString(stringData, "ui.item.name.chip"));
            descriptionLabel.text = JsonUtil.getString(stringData, "ui.item.description.heroChip");
        }
        else if (itemName.StartsWith("hero"))
        {
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.hero.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.hero.description.{0}", itemName));
        }
        else if (itemName.StartsWith("c-equip"))
        {
            itemName = itemName.Substring(2);
            nameLabel.text = string.Format("{0}{1}", JsonUtil.getString(stringData, string.Format("ui.equip.name.{0}", itemName)), JsonUtil.getString(stringData, "ui.item.name.chip"));
            descriptionLabel.text = JsonUtil.getString(stringData, "ui.item.description.equipChip");
        }
        else if (itemName.StartsWith("gem"))
        {
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.gem.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.gem.description.{0}", itemName));
        }
        else if (itemName.StartsWith("medica"))
        {
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.medica.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.medica.description.{0}", itemName));
        }
        else if (itemName.StartsWith("prop"))
        {
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.prop.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.prop.description.{0}", itemName));
        }
        else if (itemName.StartsWith("skill"))
        {
            // A skill name may carry a level after an 'X'. For example, "skillAX3" gives refId
            // "skillA" and heroLv 3, and the name gets "  lv3" added. Without an 'X', the level
            // stays 1 and no suffix is added.
            bool isUpdate = false;
            string refId = null;
            int heroLv = 1;
            string[] strs = itemName.Split(new char[] { 'X' });
            refId = strs[0];
            if (strs.Length > 1)
            {
                isUpdate = true;
                heroLv = int.Parse(strs[1]);
            }

            // Format arguments for the skill description. Slot 0 is the power rate, slot 1 the
            // scaled affect value and slot 2 the affect percent. Buff i fills slots 4i+3 to 4i+6,
            // so buff 0 uses 3–6 and buff 2 uses 11–14.
            object[] pars = new object[15];
            ISkill skill = FennoDexApplication.getSpecItem<ISkill>(refId);
            pars[0] = Mathf.Abs(skill.PowerAffectRate);

            // Values grow linearly with level. With AffectValue 10, ValueIncrease 2 and heroLv 3,
            // x = 10 + 2·2 = 14. Negative results are shown as their absolute value.
            float x = skill.AffectValue + (heroLv - 1) * skill.ValueIncrease;
            pars[1] = x < 0 ? -1 * x : x;

            float y = skill.AffectPercent;
            pars[2] = y < 0 ? -1 * y : y;

            for (int i = 0; i < skill.BuffList.Length; i++)
            {
                // Entries that are the literal "null" or empty are skipped, and their four slots
                // stay null.
                if (!skill.BuffList[i].Equals("null") && !skill.BuffList[i].Equals(string.Empty))
                {
                    IBuff buff = FennoDexApplication.getSpecItem<IBuff>(skill.BuffList[i]);
                    float buff_par1 = buff.Param1 + (heroLv - 1) * buff.ParaInc1;
                    float buff_par2 = buff.Param2 + (heroLv - 1) * buff.ParaInc2;
                    float buff_par3 = buff.Param3 + (heroLv - 1) * buff.ParaInc3;

                    pars[i * 4 + 3] = buff_par1 < 0 ? -1 * buff_par1 : buff_par1;
                    pars[i * 4 + 4] = buff_par2 < 0 ? -1 * buff_par2 : buff_par2;
                    pars[i * 4 + 5] = buff_par3 < 0 ? -1 * buff_par3 : buff_par3;

                    // Duration is scaled by level like the params, but it is not turned into an
                    // absolute value.
                    pars[i * 4 + 6] = buff.Duration + (heroLv - 1) * buff.DunrationIncrease;
                }
            }
            string lvStr = string.Empty;
            if (isUpdate)
            {
                lvStr = "  lv" + heroLv;
            }
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.skill.name.{0}", refId)) + lvStr;
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.skill.discription.{0}", refId),pars);
        }
        else
        {
            // Any name with none of the prefixes above uses the generic item name and description
            // keys.
            nameLabel.text = JsonUtil.getString(stringData, string.Format("ui.item.name.{0}", itemName));
            descriptionLabel.text = JsonUtil.getString(stringData, string.Format("ui.item.description.{0}", itemName));
        }
    }
}
