/*
 * Fills one row of the give list. setData stores the bag equipment, resolves its spec into
 * equipSpecInfo, and shows its name, gift label, four stat values and their differences from
 * uiRootEquipData. It then spawns an equipment icon under iconAnchor. uiRootEquipData must be set
 * first, because its stats are the base of every difference.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using FennoDex.UI;

public class UIInfoEquipGiveItemController : UIController
{

    public GameObject equipIcon;
    public Transform iconAnchor;

    public UILabel liliang;
    public UILabel fangyu;
    public UILabel shengming;
    public UILabel moli;

    public UILabel liliangZ;
    public UILabel fangyuZ;
    public UILabel shengmingZ;
    public UILabel moliZ;
    public UILabel nameL;

    public UILabel giftLabel;

    public Transform[] shuxingTransform;

    [HideInInspector]
    public DEquip data = null;

    public DEquip uiRootEquipData { get; set; }

    public IHero heroSpec { get; set; }

    /// <summary>
    /// Set by setData. The list controller reads its Quality, Star, Type, Job, Id and GiftList for
    /// filtering and ordering.
    /// </summary>
    public IEquip equipSpecInfo { get; set; }

    public void setData(DEquip data)
    {
        this.data = data;
        DEquip  equipInfo = data;


        JsonData strTable = FennoDexApplication.Instance.Config["string"] as JsonData;


        string refId = equipInfo.RefId;

        IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(refId);


        int[] baseAttris = new int[6];
       // The base stats come from uiRootEquipData, the equipment being compared against, not from
       // this row's item.
       baseAttris = Reinforcement.Instance.getBattleProperty(uiRootEquipData);
        int currentLife = baseAttris[0];
        int currentAttack = baseAttris[1];
        int currentDefense =  baseAttris[2];
        int currentDex = baseAttris[3];

        equipSpecInfo = equipSpec;


        nameL.text = JsonUtil.getString(strTable, "ui.equip.name." + equipSpec.Id);
        // GiftList holds two entries, with "null" for unused ones. The first is a hero id, shown as
        // a hero name, and the second a dungeon id, shown as a dungeon name; the combined branch
        // looks them up the same way.
        if (equipSpec.GiftList[0].Equals("null"))
        {
            giftLabel.text = JsonUtil.getString(strTable, "ui.dungeon.name." + equipSpec.GiftList[1]);
        }
        else
        if (equipSpec.GiftList[1].Equals("null"))
        {
            giftLabel.text = JsonUtil.getString(strTable, "ui.hero.name." + equipSpec.GiftList[0]);
        }
        else
        {
            // Both are looked up separately and the two names are joined with a space.
            giftLabel.text = JsonUtil.getString(strTable, "ui.dungeon.name." + equipSpec.GiftList[1]) + " " + JsonUtil.getString(strTable, "ui.hero.name." + equipSpec.GiftList[0]);
        }

        // Uses the same four stat positions as the base, indexes 0 to 3.
        int[] changedAttris = Reinforcement.Instance.getBattleProperty(equipInfo);

        int life = changedAttris[0];
        liliang.text = life.ToString();
        if (life > currentLife)
        {
            // Shows only the size of the difference followed by ")", with no sign written; a base
            // of 120 and an item value of 100 give "20)".
            liliangZ.text = Mathf.Abs(currentLife - life) + ")";
        }
        else
        {
            liliangZ.text =  Mathf.Abs(currentLife - life)+")";
        }

        int attack = changedAttris[1];
        fangyu.text = attack.ToString();
        if (attack > currentAttack)
        {
            fangyuZ.text = Mathf.Abs(currentAttack - attack) + ")";
        }
        else
        {
            fangyuZ.text = Mathf.Abs(currentAttack - attack) + ")";
        }

        int defense = changedAttris[2];
        shengming.text = defense.ToString();
        if (defense > currentDefense)
        {
            shengmingZ.text = Mathf.Abs(currentDefense - defense) + ")";
        }
        else
        {
            shengmingZ.text = Mathf.Abs(currentDefense - defense) + ")";
        }

        int dex = changedAttris[3];
        moli.text = dex.ToString();
        if (dex > currentDex)
        {
            moliZ.text = Mathf.Abs(currentDex - dex) + ")";
        }
        else
        {
            moliZ.text = Mathf.Abs(currentDex - dex) + ")";
        }


        // The icon shows this row's item, not the base equipment.
        GameObject eqIcon = Instantiate(equipIcon) as GameObject;
        LuaUtil.initGameObject(eqIcon, iconAnchor, "icon");

        UIEquipIconController uiEquipIconController = eqIcon.GetComponent<UIEquipIconController>();
        uiEquipIconController.setInfo(data, equipSpec);
    }

}
