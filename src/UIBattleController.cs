/*
 * Drives the in-battle HUD. init reads the BattleController on the shared "BattleRoot" object and,
 * by battle type, shows the PVP arena, PVE world/newbie or king-battle layout. It sets up the
 * three job skill buttons, or one skill item per team hero in a king battle. Public methods then
 * update the monster's cast bar, the time limit label, skill points and halo speed per job, and
 * the mark tweens, whose direction decides what onFinish does. Update animates an interrupted
 * cast, and OnDestroy frees the target texture and removes the PVP enemy name.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIBattleController : UIController
{
    public Transform skillRootAnchor1;
    public Transform skillRootAnchor2;
    public Transform skillRootAnchor3;
    /// <summary>
    /// Index 0 is the monster skill cast bar used by updateMonsterSkillTiming; Update walks all
    /// three anchors while an interrupt plays.
    /// </summary>
    private List<Transform> skillAnchorList;
    public UISlider curHeroHp;
    public UISlider monsterHp;
    public UITexture curTarget;
    public GameObject kingHead;
    public GameObject monsterHead;
    public Transform[] heroBuffIcons;
    public Transform monsterDebuff;
    public GameObject ready;
    private bool isBoss;
    private BattleController battleCtrl;
    public GameObject bossMark;
    public GameObject warriorSkill;
    public GameObject wizardSkill;
    public GameObject priestSkill;
    public GameObject mark;
    public UILabel monstername;
    public UILabel limitTiming;
    public UILabel pvpLimitTiming;
    public UILabel chestNum;
    public UIButton autoButton;
    /// <summary>
    /// Keyed by job type (1 warrior, 2 wizard, 3 priest) as filled by initSkillItem; setSkillPoint
    /// and setHalo index into it by job.
    /// </summary>
    public Dictionary<int, UIBattleSkillController> skillRoot { get; set; }
    /// <summary>
    /// True after startMark and false after endMark; onFinish branches on it.
    /// </summary>
    private bool markForward = true;
    public bool interruptSkill { get; set; }
    public bool paused { get; set; }

    //PVP
    public GameObject pveBattle;
    public GameObject pvpBattle;
    public UILabel enemyName;
    public UILabel playerName;
    //kingBattle
    public Transform gridTrans;
    public GameObject kingBattleSkillItem;
    public GameObject kingBattleQuitButton;
    public GameObject pveBattleButtons;

    //药水
    public UILabel medica1L;
    public UILabel medica2L;
    public UISprite medica1S;
    public UISprite medica2S;

    public DMedica medicaData1{get;set;}
    public DMedica medicaData2{get;set;}

    public override void init(System.Object param)
    {
        skillAnchorList = new List<Transform>();
        skillAnchorList.Add(skillRootAnchor1);
        skillAnchorList.Add(skillRootAnchor2);
        skillAnchorList.Add(skillRootAnchor3);
        GameObject root = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        battleCtrl = root.GetComponent<BattleController>();
        if (battleCtrl.battleType == BattleType.BT_PVP_ARENA)
        {
            // The auto button is disabled in arena and king battles and left as it is in PVE world
            // and newbie battles.
            autoButton.isEnabled = false;
            pvpBattle.SetActive(true);
            pveBattle.SetActive(false);

            DArena selfArena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
            playerName.text = selfArena.Name;
            if (FennoDexApplication.Instance.Variables.ContainsKey("PVPEnemyName"))
            {
                enemyName.text = (string)FennoDexApplication.Instance.Variables["PVPEnemyName"];
            }
            initSkillItem();
        }
        else if (battleCtrl.battleType == BattleType.BT_PVE_WORLD
                 || battleCtrl.battleType == BattleType.BT_PVE_NEWB)
        {
            pvpBattle.SetActive(false);
            pveBattle.SetActive(true);

            monsterHead.SetActive(true);
            kingHead.SetActive(false);
            kingBattleQuitButton.SetActive(false);
            pveBattleButtons.SetActive(true);
            // The potions picked before the battle (UIBattleMedica) are the ones UseMedicaDelegate spends.
            medicaData1 = FennoDexApplication.Instance.Variables.ContainsKey("medica1") ? FennoDexApplication.Instance.Variables["medica1"] as DMedica : null;
            medicaData2 = FennoDexApplication.Instance.Variables.ContainsKey("medica2") ? FennoDexApplication.Instance.Variables["medica2"] as DMedica : null;
            initSkillItem();
        }
        else if (battleCtrl.battleType == BattleType.BT_PVE_KING)
        {
            autoButton.isEnabled = false;
            pvpBattle.SetActive(false);
            pveBattle.SetActive(true);

            monsterHead.SetActive(false);
            kingHead.SetActive(true);
            kingBattleQuitButton.SetActive(true);
            pveBattleButtons.SetActive(false);

            warriorSkill.SetActive(false);
            wizardSkill.SetActive(false);
            priestSkill.SetActive(false);

            // One skill item is created per hero in teamList, named by that hero's RefId.
            foreach (BattleHeroController tempBhc in battleCtrl.teamList)
            {
                GameObject itemObj = Instantiate(kingBattleSkillItem) as GameObject;
                LuaUtil.initGameObject(itemObj, gridTrans, tempBhc.data.RefId);
                UIItemController itemCtrl = itemObj.GetComponent<UIItemController>();
                itemCtrl.InitItem(tempBhc);
            }
        }
    }

    void initSkillItem()
    {
        // The dictionary is built only once, so a second call neither calls init on the buttons
        // again nor adds duplicate keys, which Dictionary.Add would reject.
        if (skillRoot == null)
        {
            float totalWidth = 0f;
            skillRoot = new Dictionary<int, UIBattleSkillController>();
            UIBattleSkillController warriorSC = warriorSkill.GetComponent<UIBattleSkillController>();
            warriorSC.init(this);
            skillRoot.Add(1, warriorSC);
            // The buttons are placed left to right, each at the previous one's x plus its width.
            // For example, warrior at x 0 with width 120 puts wizard at 120, and a wizard width of
            // 120 puts priest at 240.
            totalWidth = warriorSC.transform.localPosition.x + warriorSC.width;

            UIBattleSkillController wizardSC = wizardSkill.GetComponent<UIBattleSkillController>();
            wizardSC.init(this);
            skillRoot.Add(2, wizardSC);
            wizardSC.transform.localPosition = new Vector3(totalWidth, wizardSC.transform.localPosition.y, wizardSC.transform.localPosition.z);
            totalWidth = wizardSC.transform.localPosition.x + wizardSC.width;

            UIBattleSkillController priestSC = priestSkill.GetComponent<UIBattleSkillController>();
            priestSC.init(this);
            skillRoot.Add(3, priestSC);
            priestSC.transform.localPosition = new Vector3(totalWidth, priestSC.transform.localPosition.y, priestSC.transform.localPosition.z);
        }
    }

    /// <summary>
    /// A null skill hides the cast bar. The seconds shown are the truncated remaining time plus
    /// one, so 2.3 shows 3 and 0.4 shows 1.
    /// </summary>
    public void updateMonsterSkillTiming(ISkill sp, float percent, float timeRemain)
    {
        LitJson.JsonData configData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        if (sp != null)
        {
            skillAnchorList[0].gameObject.SetActive(true);
            skillAnchorList[0].FindChild("Progress Bar").gameObject.GetComponent<UISlider>().value = percent;
            skillAnchorList[0].FindChild("skillICON").gameObject.GetComponent<UISprite>().spriteName = sp.Icon;
            skillAnchorList[0].FindChild("mingzi").gameObject.GetComponent<UILabel>().text = JsonUtil.getString(configData, "ui.skill.name." + sp.Id);
            skillAnchorList[0].FindChild("shijian").gameObject.GetComponent<UILabel>().text = ((int)timeRemain + 1).ToString();
        }
        else
            skillAnchorList[0].gameObject.SetActive(false);
    }

    void Update()
    {
        //enemyInterrupt
        if (interruptSkill)
        {
            foreach (Transform skill in skillAnchorList)
            {
                if (skill.gameObject.activeSelf)
                {
                    UISlider sk = skill.FindChild("Progress Bar").GetComponent<UISlider>();
                    sk.value = sk.value + Time.deltaTime * 5f;
                    if (Mathf.Abs(sk.value - 1f) <= 0.01f)
                    {
                        sk.value = 1f;
                        interruptSkill = false;
                        skill.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The battle type is looked up again on each call to pick the PVP or PVE label; for example, 2
    /// and 5 display as "2M 5S".
    /// </summary>
    public void updateLimitTiming(int min, int sec)
    {
        GameObject root = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        BattleController battleCtrl = root.GetComponent<BattleController>();
        if (battleCtrl.battleType == BattleType.BT_PVP_ARENA)
        {
            if (pvpLimitTiming != null)
            {
                pvpLimitTiming.text = min.ToString() + "M " + sec.ToString() + "S";
            }
        }
        else if (limitTiming != null)
        {
            limitTiming.text = min.ToString() + "M " + sec.ToString() + "S";
        }

    }

    /// <summary>
    /// Does nothing unless the battle root has a BattlePVEWorldController. After startMark it
    /// switches to the next phase, shows the new monster's name and refills the HP bar. After
    /// endMark it advances the newbie tutorial when that is meant to run and has no current state.
    /// </summary>
    public void onFinish()
    {
        GameObject bRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        BattlePVEWorldController battleCtrl = bRoot.GetComponent<BattlePVEWorldController>();
        if (battleCtrl == null)
        {
            return;
        }

        if (markForward == true)
        {
            battleCtrl.onSwitchPhrase();
            var monsterName = battleCtrl.monsterCtrl.spec.Id;
            LitJson.JsonData configData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
            monstername.text = JsonUtil.getString(configData, "ui.monster.name." + monsterName);
            monsterHp.value = 1;
        }
        else
        {
            if (NewbFSM.instance.shouldBeRun && NewbFSM.instance.getCurState() == null)
            {
                NewbFSM.instance.executeNextStep(true);
            }
        }
    }

    public void reset()
    {
        if (monsterHp != null)
        {
            monsterHp.value = 1;
        }   
    }

    public void showBossMark()
    {
        bossMark.SetActive(true);
    }

    public void startMark()
    {
        markForward = true;
        // Plays only the first TweenPosition in group 1, restarted from the beginning; endMark
        // does the same with group 2.
        TweenPosition[] tpList = mark.GetComponents<TweenPosition>();
        foreach (TweenPosition temTP in tpList)
        {
            if (temTP.tweenGroup == 1)
            {
                temTP.ResetToBeginning();
                temTP.PlayForward();
                break;
            }
        }
    }

    public void endMark()
    {
        markForward = false;
        TweenPosition[] tpList = mark.GetComponents<TweenPosition>();
        foreach (TweenPosition temTP in tpList)
        {
            if (temTP.tweenGroup == 2)
            {
                temTP.ResetToBeginning();
                temTP.PlayForward();
                break;
            }
        }
    }

    public void hideReady()
    {
        if (ready != null)
        {
            ready.SetActive(false);
        }
    }

    public void setSkillPoint(int jobType, int num)
    {
        // Nothing happens before initSkillItem has built skillRoot, or when the job's button is
        // inactive.
        if (skillRoot != null)
        {
            UIBattleSkillController battleSkillControler = skillRoot[jobType];
            if (battleSkillControler.gameObject.activeSelf)
            {
                battleSkillControler.setSkillPoint(num);
            }
        }
    }

    /// <summary>
    /// 根据泡泡的数量设置旋转速度
    /// </summary>
    /// <param name="job">Job.</param>
    /// <param name="bubbleNum">Bubble number.</param>
    public void setHalo(int job, int bubbleNum)
    {
        // Zero bubbles hides the halo; otherwise its speed is 0.5 per bubble, so 3 bubbles rotate
        // at speed 1.5.
        if (bubbleNum == 0)
        {
            skillRoot[job].transform.FindChild("halo").gameObject.SetActive(false);
        }
        else
        {
            GameObject halo = skillRoot[job].transform.FindChild("halo").gameObject;
            halo.SetActive(true);
            Animator haloAnimator = halo.GetComponent<Animator>();
            haloAnimator.speed = bubbleNum * 0.5f;
            haloAnimator.Play("haloRotation");
        }
    }

    public Vector3 getChestTargetPositionInWorld(Camera worldCamera)
    {
        // The chest label's position is projected to screen space through the UI camera, then back
        // into the world through the given camera.
        Vector3 position = UINode.uiCamera.WorldToScreenPoint(chestNum.transform.position);
        return worldCamera.ScreenToWorldPoint(position);
    }

    void OnDestroy()
    {
        // The texture is destroyed before the reference is dropped.
        if (curTarget.mainTexture != null)
        {
            Destroy(curTarget.mainTexture);
        }
        curTarget.mainTexture = null;
        //pvp
        if (FennoDexApplication.Instance.Variables.ContainsKey("PVPEnemyName"))
        {
            FennoDexApplication.Instance.Variables.Remove("PVPEnemyName");
        }
        base.OnDestroy();
    }
}
