/*
 * Fills a shop equipment detail panel in Start from the IEquip passed as transData. For equipment
 * in a suit, the ISuit spec supplies several parts of the panel. It gives the series label and a
 * colour found through the first piece's dungeon spec, the three piece names and star rows, and
 * one concatenated bonus text. Pieces worn by the hero stored under "HeroInfoData" get white
 * names, and the bonus text turns white when every piece matches. Battle values from
 * Reinforcement, name, price, stars, icon and job text follow in both cases.
 */
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using UnityEngine;

public class UIShopEquipDetailController : UIController {

	public GameObject shopItem;

    public GameObject shopEquipPrefab;

    public Transform avatorAnchor;

    public UILabel nameLabel;

    public UILabel buweiLabel;

    public UILabel zhiyeLabel;

    public UILabel diamondsPrice;

    public Transform starTransform;

    public UILabel xilie;

    public UILabel liliang;

    public UILabel fangyu;

    public UILabel shengming;

    public UILabel taozhuang1;

    public UILabel taozhuang2;

    public UILabel taozhuang3;

    public Transform suit1;

    public Transform suit2;

    public Transform suit3;

    public Transform starRoot;

    public IEquip equipInfo;
	
    private void Start(){
    	this.initBackground();
        // transData must hold an IEquip, or the cast yields null and the next member access
        // throws.
        equipInfo = transData as IEquip;

        //套装信息
        string suitId = equipInfo.SuitId;
        JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
        // No suit is marked by the literal string "null", not a null reference; that case hides
        // the suit widgets in the else branch.
        if (!suitId.Equals("null"))
        {
            ISuit suitData = FennoDexApplication.getSpecItem<ISuit>(suitId);

            xilie.text = JsonUtil.getString(strConfig, "ui.equip.suit.name." + suitId);

            //对应套装装备的系列属性找到 系列颜色
            IEquip equipSpec1 = FennoDexApplication.getSpecItem<IEquip>(suitData.SuitFormula[0]);
            // GiftList of the first piece needs at least two entries, since entry 1 is read as a
            // dungeon spec id. When that entry is "null", xilie keeps its prefab colour.
            string jiangliId = equipSpec1.GiftList[1];
            if (!jiangliId.Equals("null"))
            {
                IDungeon dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(jiangliId);
                int xilieType = dungeonSpec.Attribute;
                // Attribute 1 gives red, 2 blue, 3 green, 4 near-black, anything else white.
                switch (xilieType)
                {
                    case 1:
                        xilie.color = new Color(1f,0f,0f,1f);
                        break;
                    case 2:
                        xilie.color = new Color(0f, 0f, 1f, 1f);
                        break;
                    case 3:
                        xilie.color = new Color(0f, 1f, 0f, 1f);
                        break;
                    case 4:
                        xilie.color = new Color(0.1f, 0.1f, 0.1f, 1f);
                        break;
                    default:
                        xilie.color = new Color(1f, 1f, 1f, 1f);
                        break;
                }
            }

            // Each suit transform needs a "mingzi" child with a UILabel, and SuitFormula must hold
            // at least three ids because indexes 0 to 2 are read.
            UILabel suitName1 = suit1.FindChild("mingzi").gameObject.GetComponent<UILabel>();
            UILabel suitName2 = suit2.FindChild("mingzi").gameObject.GetComponent<UILabel>();
            UILabel suitName3 = suit3.FindChild("mingzi").gameObject.GetComponent<UILabel>();

            suitName1.text = JsonUtil.getString(strConfig, "ui.equip.name." + suitData.SuitFormula[0]);
            suitName2.text = JsonUtil.getString(strConfig, "ui.equip.name." + suitData.SuitFormula[1]);
            suitName3.text = JsonUtil.getString(strConfig, "ui.equip.name." + suitData.SuitFormula[2]);
        
            //套装属性处理
            int[] giftProperty = suitData.GiftProperty;
            int[] giftElement = suitData.GiftElement;
            float[] giftExtend = suitData.GiftExtend;

            // All three bonus arrays append to one string with no separator. A zero adds nothing,
            // and a nonzero value adds the text for key suffix i + 1 followed by the value, so
            // giftProperty {0, 30} yields only the "property-2" text then 30.
            string headString = string.Empty;
            for (int i = 0; i < giftProperty.Length; i++)
            {
                string proStr = string.Empty;
                if (giftProperty[i] != 0)
                {
                    proStr = JsonUtil.getString(strConfig, "ui.equip.suit.property-" + (i + 1)) + giftProperty[i];
                }
                headString += proStr;
            }

            for (int i = 0; i < giftElement.Length; i++)
            {
                string eleStr = string.Empty;
                if (giftElement[i] != 0)
                {
                    eleStr = JsonUtil.getString(strConfig, "ui.equip.suit.element-" + (i + 1)) + giftElement[i];
                }
                headString += eleStr;
            }

            for (int i = 0; i < giftExtend.Length; i++)
            {
                string eleStr = string.Empty;
                if (giftExtend[i] != 0)
                {
                    eleStr = JsonUtil.getString(strConfig, "ui.equip.suit.extend-" + (i + 1)) + giftExtend[i];
                }
                headString += eleStr;
            }
            taozhuang3.text = headString;


            //修改套装的星级
            for (int i = 0; i <= 2;i++ )
            {
                // Three rows of five stars: star j shows exactly when j is at most the piece's
                // Star, so Star 3 shows xing-1 to xing-3 and hides xing-4 and xing-5.
                Transform xingdengji = starRoot.FindChild("xingdengji-" + (i + 1));
                IEquip subEquipSpec = FennoDexApplication.getSpecItem<IEquip>(suitData.SuitFormula[i]);

                for (int j = 1; j <= 5; j++)
                {
                    if (j <= subEquipSpec.Star)
                    {
                        xingdengji.FindChild("xing-" + j).gameObject.SetActive(true);
                    }
                    else
                    {
                        xingdengji.FindChild("xing-" + j).gameObject.SetActive(false);
                    }
                }
            }

            //套装2,3是否拥有优先处理
            object heroDataObject = null;
            // Without "HeroInfoData" the ownership step is skipped, and piece names and bonus text
            // keep their prefab colours.
            bool isSuccess = FennoDexApplication.Instance.Variables.TryGetValue("HeroInfoData", out heroDataObject);
            if (isSuccess)
            {
                DHero heroData = heroDataObject as DHero;

                List<DEquip> equipList = heroData.Equip;
                if (equipList != null)
                {
                    int temp = 0;
                    // temp counts each pairing of a worn equip with a suit piece of the same
                    // RefId; three pairings for a three-piece suit turn taozhuang3 white.
                    for (int i = 0; i < equipList.Count; i++)
                    {
                        DEquip equip = equipList[i];

                        string refId = equip.RefId;
                        for (int j = 0; j < suitData.SuitFormula.Length; j++)
                        {
                            if (suitData.SuitFormula[j] == refId)
                            {
                                UILabel xinName = starRoot.FindChild("xingdengji-" + (j + 1)).FindChild("mingzi").GetComponent<UILabel>();
                                xinName.color = new Color(1f, 1f, 1f, 1f);
                                temp++;
                            }
                        }
                    }


                    if (temp == suitData.SuitFormula.Length)
                    {
                        taozhuang3.color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
        else
        {
            xilie.gameObject.SetActive(false);
            suit1.gameObject.SetActive(false);
            suit2.gameObject.SetActive(false);
            suit3.gameObject.SetActive(false);
            taozhuang3.text = string.Empty;
        }

        //物品基本属性处理
        float[] res = Reinforcement.Instance.getNewBattleProperty(equipInfo);

        // The result is read at indexes 0 to 2, so it must have at least three entries.
        liliang.text = res[0].ToString();
        fangyu.text = res[1].ToString();
        shengming.text = res[2].ToString();

        nameLabel.text = JsonUtil.getString(strConfig, "ui.equip.name." + equipInfo.Id);
        taozhuang1.text = string.Empty;
        taozhuang2.text = string.Empty;

        // The price label is optional on the prefab; when present it shows EquipPrice entry 1.
        if (diamondsPrice != null)
        {
            diamondsPrice.text = equipInfo.EquipPrice[1].ToString();
        }
        
        int star = equipInfo.Star;
        // Stars are only switched off, never on: Star 2 hides children "3" to "5" and leaves "1"
        // and "2" as the prefab has them.
        for (int i = 1; i <= 5; i++)
        {
            if (i > star)
            {
                starTransform.FindChild("" + i).gameObject.SetActive(false);
            }
        }
       
        //init
        int type = equipInfo.Type;
       
        GameObject headItem = null;


        buweiLabel.text = JsonUtil.getString(strConfig, "ui.common.buwei.odd");
        // A new icon object is created on each Start and handed to LuaUtil.initGameObject with
        // avatorAnchor; the prefab root must carry a UISprite.
        headItem = (GameObject)GameObject.Instantiate(shopEquipPrefab);
        LuaUtil.initGameObject(headItem, avatorAnchor);
        headItem.GetComponent<UISprite>().spriteName = equipInfo.Icon;
        // 职业类型字符串切换
        int job = equipInfo.Job;
       
        // Jobs 1 and 2 have their own keys; any other value uses the job 3 text.
        if(job == 1){
            zhiyeLabel.text = JsonUtil.getString(strConfig, "ui.common.job.1");
        }
        else if(job == 2){
            zhiyeLabel.text = JsonUtil.getString(strConfig, "ui.common.job.2");
        }
        else{
            zhiyeLabel.text = JsonUtil.getString(strConfig, "ui.common.job.3");
        }
    }
    /// <summary>
    /// Sets go and, recursively, every descendant to the given layer, walking children from last
    /// index to first.
    /// </summary>
    private void exchangeLayer(GameObject go, int mask)
    {
        go.layer = mask;
        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }
}
