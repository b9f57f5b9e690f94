/*
 * Builds a screen for choosing a bag item to give to the hero stored under "HeroInfoData". Start
 * spawns the hero avatar and fills its stars, quality, job, name, four stats and equipped-slot
 * icons. It then creates one row for each bag equipment of the same type as transData's equipment
 * and of no higher quality than the hero. The rows are stored in itemCtrls under keys 1, 2, 3 and
 * so on. sortAndFilt reads them by those keys, parks them under tempAnchor, insertion-sorts the
 * ones passing the filter and hands that order to attachItems, which re-parents them into the grid
 * and repositions it.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;
using LitJson;
using FennoDex.UI;
using System.Collections.Generic;

public class UIInfoEquipGiveController : UIController
{

    public Object itemPrefab;
    public Object roleRoot;

    public Transform gridTrans;

    public Transform avatorRoot;

    public Transform tempAnchor;
    private GameObject avator;

    public UILabel levelL;

    public UISprite quality;
    public UISprite qualityBackground1;
    public UISprite qualityBackground2;

    public UILabel nameL;

    public UISprite jobSprite;

    public UILabel liliang;
    public UILabel fangyu;
    public UILabel shengming;
    public UILabel moli;

    public Transform starTransform;

    public GameObject weapon;
    public GameObject shield;
    public GameObject head;
    public GameObject upper;
    public GameObject lower;

    public GameObject heroViewCamera;

    public UILabel giftLabel;

    public GameObject equipIcon;
    public UILabel[] zengjia;

    private bool inited = false;

    /// <summary>
    /// Count of rows created; the keys in itemCtrls run from 1 to this value with no gaps.
    /// </summary>
    private int itemKey = 0;

    /// <summary>
    /// Keys start at 1 so that sortAndFilt can walk 1..Count directly; a missing key would throw
    /// KeyNotFoundException there.
    /// </summary>
    private Dictionary<int, UIInfoEquipGiveItemController> itemCtrls = new Dictionary<int, UIInfoEquipGiveItemController>();

    void Start()
    {
        initBackground();

        DHero data = FennoDexApplication.Instance.Variables["HeroInfoData"] as DHero;

        avator = Instantiate(roleRoot) as GameObject;
        LuaUtil.initGameObject(avator, avatorRoot, "avator");

        UIHeroController uiHeroController = avator.GetComponent<UIHeroController>();
        uiHeroController.refCameraTrans = heroViewCamera.transform;
        uiHeroController.setData(data);
        uiHeroController.setBaseAnimation("idle");
        uiHeroController.turnRight();

        IHero spec = FennoDexApplication.getSpecItem<IHero>(data.RefId);
        float[] currentBattleProperty = new float[spec.BattleProperty.Length];
        currentBattleProperty = LuaUtil.getBattleAttribute(data);

        float[] initBattleProperty = spec.BattleProperty;

        // Stars come from the spec's Star, not from the hero data. The children "1" to "5" under
        // starTransform are toggled, so a value of 2 shows the first two.
        int currentStar = spec.Star;

        for (int i = 1; i <= 5; i++)
        {
            if (i <= currentStar)
            {
                starTransform.FindChild(i + string.Empty).gameObject.SetActive(true);
            }
            else
            {
                starTransform.FindChild(i + string.Empty).gameObject.SetActive(false);
            }
        }

        List<string> attr = new List<string>();
        
        // Qualities 1 to 3 pick their matching sprites; any other value, including 0, uses the
        // quality-4 set.
        if (spec.Quality == 1)
        {
            quality.spriteName = "pinzhik1";
            qualityBackground1.spriteName = "pinzhi1";
            qualityBackground2.spriteName = "pinzhidi1";
        }
        else if (spec.Quality == 2)
        {
            quality.spriteName = "pinzhik2";
            qualityBackground1.spriteName = "pinzhi2";
            qualityBackground2.spriteName = "pinzhidi2";
        }
        else if (spec.Quality == 3)
        {
            quality.spriteName = "pinzhik3";
            qualityBackground1.spriteName = "pinzhi3";
            qualityBackground2.spriteName = "pinzhidi3";
        }
        else
        {
            quality.spriteName = "pinzhik4";
            qualityBackground1.spriteName = "pinzhi4";
            qualityBackground2.spriteName = "pinzhidi4";
        }

        

        levelL.text = data.Level.ToString();

        // Jobs other than 1 to 3 leave jobSprite as it was.
        if (spec.Job == 1)
        {
            jobSprite.spriteName = "zhanshi1";
        }
        else if (spec.Job == 2)
        {
            jobSprite.spriteName = "fashi1";
        }
        else if (spec.Job == 3)
        {
            jobSprite.spriteName = "mushi1";
        }

        JsonData strTable = FennoDexApplication.Instance.Config["string"] as JsonData;
        nameL.text = JsonUtil.getString(strTable, "ui.hero.name." + spec.Id);

        giftLabel.text = JsonUtil.getString(strTable, "ui.dungeon.name." + spec.Gift);

        // Battle values 0 to 3 fill the four stat labels in that order.
        float initLife = currentBattleProperty[0];
        float initAttack = currentBattleProperty[1];
        float initDefense = currentBattleProperty[2];
        float initDexterity = currentBattleProperty[3];

        liliang.text = initLife.ToString();
        fangyu.text = initAttack.ToString();
        shengming.text = initDefense.ToString();
        moli.text = initDexterity.ToString();

        List<DEquip> dequipList = data.Equip;

        if (dequipList != null)
        {
            for (int i = 0; i < dequipList.Count; i++)
            {
                DEquip equipData = dequipList[i];
                string refId = equipData.RefId;
                IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(refId);

                int[] changedAttris = Reinforcement.Instance.getBattleProperty(equipData);
                // This check runs once per equipped item, so with no equipment the shield slot
                // keeps its scene state. A nonzero IsBothHands on the hero spec hides the slot.
                if (spec.IsBothHands != 0)
                {
                    shield.SetActive(false);
                }
                else
                {
                    shield.SetActive(true);
                }
                // Types 1 and 3 share the weapon slot, so whichever comes later in the list is
                // what the slot shows. Other type values fill no slot.
                switch (equipSpec.Type)
                {
                    case 1:
                        weapon.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                    case 2:
                        shield.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                    case 3:
                        weapon.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                    case 4:
                        head.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                    case 5:
                        upper.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                    case 6:
                        lower.GetComponent<UIEquipIconController>().setInfo(equipData, equipSpec);
                        break;
                }
            }
        }

        // The bag list must be set, because a null here throws at Count.
        List<DEquip> bagDequipList = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;

        itemKey = 0;
        for (int i = 0; i < bagDequipList.Count; i++)
        {
            // The equipment in transData decides which equipment type qualifies for a row.
            DEquip currentEquipInfo = transData as DEquip;
            IEquip currentEquipSpec = FennoDexApplication.getSpecItem<IEquip>(currentEquipInfo.RefId);

            IEquip itemEquipSpec = FennoDexApplication.getSpecItem<IEquip>(bagDequipList[i].RefId);

            // For example, a hero of quality 3 with a type-4 transData item admits type-4 bag
            // items of quality 1 to 3.
            if (currentEquipSpec.Type == itemEquipSpec.Type && spec.Quality >= itemEquipSpec.Quality)
            {
                GameObject item = Instantiate(itemPrefab) as GameObject;
                // Rows are named by their bag index i, while the keys in itemCtrls count only the
                // rows actually created.
                LuaUtil.initGameObject(item, gridTrans, i.ToString());
                UIInfoEquipGiveItemController itemCtrl = item.GetComponent<UIInfoEquipGiveItemController>();
                // uiRootEquipData must be set before setData, which compares the row's stats
                // against it.
                itemCtrl.uiRootEquipData = currentEquipInfo;
                DEquip tempCtrl = bagDequipList[i] as DEquip;
                itemCtrl.setData(bagDequipList[i]);
                itemCtrls.Add(itemKey + 1, itemCtrl);
                itemKey++;
            }
        }
        // Enables all three quality groups with filter type 0, so the first display shows every
        // qualifying row.
        bool[] qualityFilter = new bool[3] { true, true, true };
        sortAndFilt(0, qualityFilter);//0按战力筛选
        inited = true;
    }

    /// <summary>
    /// Reorders the rows for a filter type and three quality flags. Only filterType 0 places rows;
    /// any other value leaves the list empty, and the grid receives no rows. qualityFilter needs
    /// three entries, for quality 1, 2, and 3 or 4.
    /// </summary>
    public void sortAndFilt(int filterType, bool[] qualityFilter)
    {
        DHero  heroContainer = FennoDexApplication.Instance.Variables["HeroInfoData"] as DHero;

        string refId = heroContainer.RefId;

        IHero hero = FennoDexApplication.getSpecItem<IHero>(refId);

        //筛选
        for (int i = 1; i <= itemCtrls.Count; i++)
        {
            // Each row passing the quality check is first moved under tempAnchor. Rows that the
            // later filter rejects stay there, because attachItems returns only the listed rows to
            // gridTrans.
            if (hero.Quality >= itemCtrls[i].equipSpecInfo.Quality)
            {

                UIInfoEquipGiveItemController itemctrl = itemCtrls[i];
                LuaUtil.initGameObject(itemctrl.gameObject, tempAnchor, i.ToString());
            }
        }
        //排序
        LinkedList<UIInfoEquipGiveItemController> sortResultList = new LinkedList<UIInfoEquipGiveItemController>();



        for (int i = 1; i <= itemCtrls.Count; i++)
        {
            UIInfoEquipGiveItemController itemInfo = itemCtrls[i];
            DEquip itemData = itemInfo.data;
            IEquip equipSpec = itemInfo.equipSpecInfo;
            int quality = equipSpec.Quality;
            // attris[0] ranks most types and attris[1] ranks type 2, and the list is kept in
            // descending order as each row is inserted.
            int[] attris = Reinforcement.Instance.getBattleProperty(itemData);


            // Quality 4 is merged into group 3 so that the three-entry qualityFilter covers it.
            // The index quality-1 must then be 0 to 2, so a quality outside 1 to 4 throws.
            if (quality == 4)
            {
                quality = 3;
            }
            if (filterType == 0 && qualityFilter[quality - 1] && hero.Quality >= itemCtrls[i].equipSpecInfo.Quality && hero.Job == equipSpec.Job)
            {
                bool inserted = false;
                LinkedListNode<UIInfoEquipGiveItemController> temp = sortResultList.First;

                // Walks from the front and inserts before the first node this row beats. For
                // example, existing values 50 and 30 with a new 40 give 50, 40, 30.
                if (equipSpec.Type != 2)
                {
                    while (temp != null)
                    {
                        UIInfoEquipGiveItemController tempCtrl = temp.Value;
                        int[] tempAttris = Reinforcement.Instance.getBattleProperty(tempCtrl.data);
                        if (tempAttris[0] < attris[0])
                        {
                            sortResultList.AddBefore(temp, itemInfo);
                            inserted = true;
                            break;
                        }
                        else if (tempAttris[0] == attris[0])
                        {
                            // Ties on the value fall through to quality, then spec Star, then the
                            // number after the first '-' in the Id, with the higher value going
                            // first at each step.
                            if (tempCtrl.equipSpecInfo.Quality < quality)
                            {
                                sortResultList.AddBefore(temp, itemInfo);
                                inserted = true;
                                break;
                            }
                            else if (tempCtrl.equipSpecInfo.Quality == quality)
                            {
                                if (tempCtrl.equipSpecInfo.Star < equipSpec.Star)
                                {
                                    sortResultList.AddBefore(temp, itemInfo);
                                    inserted = true;
                                    break;
                                }
                                else if (tempCtrl.equipSpecInfo.Star == equipSpec.Star)
                                {
                                    // Each Id must contain a '-' followed by an integer; "x-12"
                                    // yields 12, and anything else makes int.Parse or the index
                                    // throw.
                                    string[] str1 = tempCtrl.equipSpecInfo.Id.Split('-');
                                    string[] str2 = equipSpec.Id.Split('-');
                                    int tempId = int.Parse(str1[1]);
                                    int currentId = int.Parse(str2[1]);
                                    if (tempId < currentId)
                                    {
                                        sortResultList.AddBefore(temp, itemInfo);
                                        inserted = true;
                                        break;
                                    }
                                }
                            }


                        }

                        // A row that equals an existing one on every key goes after it, so rows
                        // inserted earlier keep precedence.
                        temp = temp.Next;
                    }
                }
                else if (equipSpec.Type == 2)
                {
                    // The same insertion as above, with attris[1] as the primary key.
                    while (temp != null)
                    {
                        UIInfoEquipGiveItemController tempCtrl = temp.Value;
                        int[] tempAttris = Reinforcement.Instance.getBattleProperty(tempCtrl.data);

                        if (tempAttris[1] < attris[1])
                        {
                            sortResultList.AddBefore(temp, itemInfo);
                            inserted = true;
                            break;
                        }
                        else if (tempAttris[1] == attris[1])
                        {
                            if (tempCtrl.equipSpecInfo.Quality < quality)
                            {
                                sortResultList.AddBefore(temp, itemInfo);
                                inserted = true;
                                break;
                            }
                            else if (tempCtrl.equipSpecInfo.Quality == quality)
                            {
                                if (tempCtrl.equipSpecInfo.Star < equipSpec.Star)
                                {
                                    sortResultList.AddBefore(temp, itemInfo);
                                    inserted = true;
                                    break;
                                }
                                else if (tempCtrl.equipSpecInfo.Star == equipSpec.Star)
                                {
                                    string[] str1 = tempCtrl.equipSpecInfo.Id.Split('-');
                                    string[] str2 = equipSpec.Id.Split('-');
                                    int tempId = int.Parse(str1[1]);
                                    int currentId = int.Parse(str2[1]);
                                    if (tempId < currentId)
                                    {
                                        sortResultList.AddBefore(temp, itemInfo);
                                        inserted = true;
                                        break;
                                    }
                                }
                            }


                        }

                        temp = temp.Next;
                    }



                }



                // Rows that beat no node, or that arrive at an empty list, go last.
                if (!inserted)
                {
                    sortResultList.AddLast(itemInfo);
                }




            }

        }


        // Items whose first GiftList entry is this hero move to the front, keeping their sorted
        // order, so the best of them comes first in that group.
        LinkedList<UIInfoEquipGiveItemController> heroSortResultList = new LinkedList<UIInfoEquipGiveItemController>();
        // Tracks the last hero-matched node, so that matches keep their sorted order at the front
        // instead of being reversed.
        LinkedListNode<UIInfoEquipGiveItemController> lastHeroNode = null;

        foreach (UIInfoEquipGiveItemController item in sortResultList)
        {
            // GiftList must have at least one entry, and its first entry is compared with the hero
            // spec Id.
            string[] ids = item.equipSpecInfo.GiftList;
            if (ids[0].Equals(hero.Id))
            {
                lastHeroNode = lastHeroNode == null ? heroSortResultList.AddFirst(item) : heroSortResultList.AddAfter(lastHeroNode, item);
            }
            else
            {
                heroSortResultList.AddLast(item);
            }
        }


        attachItems(heroSortResultList);

    }


    /// <summary>
    /// Re-parents each row under gridTrans in list order, named "1", "2" and so on, then has UIGrid
    /// lay them out.
    /// </summary>
    private void attachItems(LinkedList<UIInfoEquipGiveItemController> sortTable)
    {
        int idx = 1;



        foreach (UIInfoEquipGiveItemController itemCtrl in sortTable)
        {
            LuaUtil.initGameObject(itemCtrl.gameObject, gridTrans, idx.ToString());
            idx++;
        }
        gridTrans.gameObject.GetComponent<UIGrid>().Reposition();
    }
}
