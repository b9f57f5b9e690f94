/*
 * Builds the king detail panel from values cached in FennoDexApplication.Instance.Variables: VIP
 * digits, name, fight force, level progress, kingdom counts, equipment icons, battle stats, skill
 * icons and a hidden gift panel. init loads the player profile, kingdom and kingdom spec into
 * fields, runs the fill steps in a fixed order and then sets isInited. Each later OnEnable calls
 * refreshKing. That either reloads everything, when another screen has left the "kingEquipMod"
 * flag, or only rebuilds the avatar. The fill steps reuse existing child objects where they can,
 * so repeat calls redraw the panel instead of stacking duplicates.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using System.Collections.Generic;
using com.model.bean.game.spec;

public class UIKingDetailController : UIController
{
    public UILabel kingName;
    public UILabel kingLevel;
    public UISlider kingExpBar;
    public UILabel curLevelExp;
    public UILabel needExp;
    public UILabel dungeonNum;
    public UILabel buildingNum;
    public UILabel heroNum;
    public UILabel bagHeroNum;
    public UILabel lvMax;
    public UILabel playerId;
    public UILabel fightHero;
    public Transform vipNow;
    public UILabel[] battlePropretyLabels = new UILabel[4];
    public GameObject equipIconPrefab;
    public Transform viewCamera;
    public GameObject avatorPrefab1;
    public Transform avatorTrans1;

    public Object kingDetailSkillItem;
    public Transform skillGrid;
    public UILabel myRank;

    public UILabel kingFightForceLabel;

    public Transform headEquipAnchor;
    public Transform upbodyEquipAnchor;
    public Transform downbodyEquipAnchor;
    public Transform firstHandEquipAnchor;
    public Transform secondHandEquipAnchor;
    public Transform giftAnchor;
    public Object giftObj;
    public GameObject giftCode;
 
    /// <summary>
    /// These five fields are shared state for every fill step. refreshKing reassigns the first
    /// three before redrawing.
    /// </summary>
    private DPlayerProfile playerProfile;
    private DKingdom kingdom;
    private com.model.bean.game.spec.IKingdom kingSpec;
    private UIKingdomController kingAvatorCtrl;
    private bool isInited;

    public override void init(object param)
    {

       playerProfile= FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        // The spec key is the kingdom's image value prefixed with "kingdom-". initSkill later
        // reads the skill ids from this spec.
        kingSpec = FennoDexApplication.getSpecItem<IKingdom>("kingdom-" + kingdom.KingdomImage);

     

        // Order matters: initKingInfo creates the avatar through createKing, and initKingEquips
        // then calls kingAvatorCtrl.setData, which needs that avatar to exist.
        initKingInfo();
        initKingdomInfo();
        initKingEquips();
        initKingBattleProperty();
        initSkill();
        createGitf();

        // Until this is set, OnEnable skips refreshKing, because Unity may enable the object
        // before init has loaded the fields.
        isInited = true;
    }

    void initKingInfo()
    {
        DVip vip = FennoDexApplication.Instance.Variables["DVip"] as DVip;
        int vipLevel = vip.VipLevel;
        // Two-digit levels are split across two sprites, so level 12 uses "vipshuzi-1" and
        // "vipshuzi-2". A single digit hides sprite "2" and puts the digit on sprite "1".
        if (vipLevel >= 10)
        {
            vipNow.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString().Substring(0, 1);
            vipNow.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString().Substring(1, 1);
        }
        else
        {
            vipNow.FindChild("2").gameObject.SetActive(false);
            vipNow.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString();
        }


        kingName.text = playerProfile.NickName_K;
        kingFightForceLabel.text =  K0Util.getKingFightForce().ToString();

        int lv = playerProfile.Level;
        double exp = playerProfile.CurExp;
        float exp1 = 0;
        float exp2 = 0;
        // Level progress is measured from a base taken from the previous level's Exp2 spec value,
        // and level 1 starts from 0. For example, at level 3 with CurExp 250, a level-2 Exp2 of
        // 200 and a level-3 Exp1 of 100, the bar is 0.5 and the labels read "50" and "100".
        if (lv > 1)
        {
            IPlayer player2 = FennoDexApplication.getSpecItem<IPlayer>((lv - 1).ToString());
            exp1 = player2.Exp2;

        }

        IPlayer player1 = FennoDexApplication.getSpecItem<IPlayer>(lv.ToString());
        exp2 = player1.Exp1;

        kingExpBar.value = (float)(exp - exp1) / exp2;
        kingLevel.text = lv.ToString();

        curLevelExp.text = (exp - exp1).ToString();
        needExp.text = exp2.ToString();
        createKing();

    }
    /// <summary>
    /// Replaces the avatar under avatorTrans1. DestroyImmediate removes the old child at once
    /// rather than at the end of the frame. Only the first child is removed.
    /// </summary>
    void createKing()
    {
        if (avatorTrans1.childCount != 0)
        {
			DestroyImmediate( avatorTrans1.GetChild(0).gameObject);
        }
       
        GameObject kingRole1 = (GameObject)Instantiate(avatorPrefab1);
		LuaUtil.initGameObject(kingRole1, avatorTrans1);
        kingAvatorCtrl = kingRole1.GetComponent<UIKingdomController>();
        kingAvatorCtrl.refCameraTrans = viewCamera.transform;
        kingAvatorCtrl.setData(kingdom);
        kingAvatorCtrl.setBaseAnimation("idle", 1.0f);
        kingAvatorCtrl.turnRight();
    }

    void initKingdomInfo()
    {
        List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
        List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
        List<DHero> bagHeroList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
        List<DBuilding> buildingList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;


        DCity city3 = FennoDexApplication.Instance.Variables["DCity"] as DCity;

        dungeonNum.text = dungeonList.Count.ToString();
        buildingNum.text = buildingList.Count.ToString();
        lvMax.text = playerProfile.Level.ToString();
        playerId.text = PlayerPrefs.GetString("account");
        bagHeroNum.text = bagHeroList.Count.ToString();
        heroNum.text = heroList.Count.ToString();
        // A ranking of 0 is shown as "--" instead of a number.
        if(kingdom.DungeonRanking==0)
        { myRank.text = "--"; }else
        {
            myRank.text = kingdom.DungeonRanking.ToString();
        }
        // The label shows five for each FightDungeon entry, so 3 entries display "15".
        fightHero.text = (city3.FightDungeon.Count * 5).ToString();


    }

    /// <summary>
    /// Each equip's spec Type picks a slot: 4 head, 5 upper body, 6 lower body, 1 first hand, and
    /// any other type goes to the second hand. An icon already under the anchor is reused.
    /// Otherwise a new one is instantiated, and in both cases it is re-initialised with the equip
    /// id.
    /// </summary>
    void initKingEquips()
    {
        foreach (DEquip equipData in kingdom.EquipList)
        {
            IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);

            Transform anchor = null;

            if (equipSpec.Type == 4)
            {
                anchor = headEquipAnchor;
            }
            else if (equipSpec.Type == 5)
            {
                anchor = upbodyEquipAnchor;
            }
            else if (equipSpec.Type == 6)
            {
                anchor = downbodyEquipAnchor;
            }
            else if (equipSpec.Type == 1)
            {
                anchor = firstHandEquipAnchor;
            }
            else
            {
                anchor = secondHandEquipAnchor;
            }

            GameObject equipIcon = null;
            if (anchor.childCount > 0)
            {
               equipIcon = anchor.GetChild(0).gameObject;
            }

            if (equipIcon == null)
            {
                equipIcon = (GameObject)(Instantiate(equipIconPrefab));
				LuaUtil.initGameObject(equipIcon, anchor, equipSpec.Id);
            }

            UIItemController uiItemCtrl = equipIcon.GetComponent<UIItemController>();

            uiItemCtrl.InitItem(equipSpec.Id);

        }

        // This call passes the kingdom, equipment list included, to the avatar again after the
        // slot icons are filled.
        kingAvatorCtrl.setData(kingdom);
    }

    /// <summary>
    /// Takes entries 0, 1, 2 and 4 of the king's property array and skips entry 3, so the source
    /// array needs at least five values. The (int) cast truncates each value, so 12.9 shows as
    /// "12".
    /// </summary>
    void initKingBattleProperty()
    {
        float[] battleProps = K0Util.getKingBattleProperty();
        battleProps = new float[] { battleProps[0], battleProps[1], battleProps[2], battleProps[4] };
        for (int i = 0; i < battlePropretyLabels.Length; i ++)
        {
            UILabel l = battlePropretyLabels[i];
            int num = (int)battleProps[i];
            l.text = num.ToString();
        }
    }

    /// <summary>
    /// The player's skill at index i is written into slot i+2 of the spec's SkillIdList, so the
    /// first two slots always keep the spec ids. Entries that are null, empty or the literal text
    /// "null" leave the spec id in place. For example, ["s7","null"] sets slot 2 to s7 and leaves
    /// slot 3 as it was.
    /// </summary>
    void initSkill()
    {
        string[] kingSkillList = kingSpec.SkillIdList;
        for (int i = 0; i < kingdom.SkillList.Count; i++)
        {
            if (kingdom.SkillList[i]!="null"&&kingdom.SkillList[i]!=null&& kingdom.SkillList[i] != string.Empty)
            {
                kingSkillList[i + 2] = kingdom.SkillList[i];
            }
            
        }
        // On the first run one icon is created per skill id. Later runs fetch the existing icons
        // by index, so the grid must still hold at least as many children as there are ids.
        if (skillGrid.childCount == 0)
        {
			for(int i = 0; i<kingSkillList.Length; i++)
			{
				GameObject skillIcon = (GameObject)(Instantiate(kingDetailSkillItem));
				LuaUtil.initGameObject(skillIcon, skillGrid);
				UIKingDetailSkillIconController skillIconScript = skillIcon.GetComponent<UIKingDetailSkillIconController>();
				ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(kingSkillList[i]);
				skillIconScript.setInfo(skillSpec);
			}   
			
        }
        else
        {
            for (int i = 0; i < kingSkillList.Length; i++)
            {
                GameObject skillIcon = skillGrid.GetChild(i).gameObject;

                UIKingDetailSkillIconController skillIconScript = skillIcon.GetComponent<UIKingDetailSkillIconController>();
                ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(kingSkillList[i]);
                skillIconScript.setInfo(skillSpec);

            }
        }
    }

    /// <summary>
    /// Consumes the "kingEquipMod" flag by removing it, so a full reload happens once per flag.
    /// Otherwise only the avatar is rebuilt. The gift panel is not touched here.
    /// </summary>
    void refreshKing()
    {
        if (FennoDexApplication.Instance.Variables.ContainsKey("kingEquipMod") )
        {
            FennoDexApplication.Instance.Variables.Remove("kingEquipMod");

			playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
            kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
            kingSpec = FennoDexApplication.getSpecItem<IKingdom>("kingdom-" + kingdom.KingdomImage);

            initKingInfo();
            initKingdomInfo();
            initKingEquips();
            initKingBattleProperty();
            initSkill();
        }
        else
        {
            createKing();
        }

    }






    /// <summary>
    /// Creates the gift object under giftAnchor, or reuses the first child already there, and hands
    /// it this controller. It then hides the object, so the gift only appears through initGift.
    /// </summary>
    public void createGitf()
    {
		
        GameObject giftCode= null;
        if (giftAnchor.childCount == 0)
        {
            giftCode = (GameObject)(Instantiate(giftObj));
            LuaUtil.initGameObject(giftCode, giftAnchor);
        }
        else
        {
            giftCode = giftAnchor.GetChild(0).gameObject;
        }
        UIGiftController controller=giftCode.GetComponent<UIGiftController>();
        controller.setData(this);
        giftCode.SetActive(false);

    }

    /// <summary>
    /// Toggles the gift object between shown and hidden. It creates the object first if the anchor
    /// is empty, so GetChild(0) always finds a child.
    /// </summary>
    public void initGift()
    {
        if (giftAnchor.childCount==0)
        {
            createGitf();
        }
            GameObject giftItem = giftAnchor.GetChild(0).gameObject;
        
        if (giftItem.activeSelf)
        {

            giftItem.SetActive(false);
        }else 
        {
            giftItem.SetActive(true);
        }
    }
    void OnEnable()
    {
        if (!isInited)
            return;

        refreshKing();
    }
}
