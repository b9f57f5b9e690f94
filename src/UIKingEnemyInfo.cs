/*
 * Detail panel for one kingdom opponent chosen in the king scene. init takes the opponent item and
 * looks up the opponent's kingdom spec. It fills fighting power, four battle properties, level and
 * name, VIP digits, a king model and skill icons, then stores the opponent as "EnemyKingdom". When
 * the player's competition timer is running, the challenge buttons are swapped and
 * "Game.UpdateKingTime" is raised; KingFightTimingAction swaps them back once the time passes.
 * Re-enabling the panel rebuilds the king model.
 */
using LitJson;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.bean;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class UIKingEnemyInfo : UIController
{
    public UILabel rank;
    public UILabel fighting;
    public UILabel name;
    public UILabel[] kingBattleProperty;
    public UIButton[] KingCompetitionButton;
    public UIButton addFriendButon;
    public GameObject kingPrefab;
    public Object skillItem;
    public Transform kingAnchor;
    public Transform cameraTrans;
    public Transform vipTrans;
    public Transform skillAnchor;

    public DKingdom enemy { get; set; }

    public IKingdom kingSpec { get; set; }

    public UIKingEnemy enemyItemCtrl { get; set; }

    /// <summary>
    /// Set at the end of info; until then OnEnable has no opponent to draw.
    /// </summary>
    private bool inited = false;
    

    void OnEnable()
    {
        initBackground();
        // On an enable before init there is no enemy yet, so only initBackground runs.
        if (!inited)
        {
            return;
        }
        refreshHero();
    }



    public override void init(object param)
    {
        enemyItemCtrl = param as UIKingEnemy;
        enemy = enemyItemCtrl.enemy;
        // The spec key is "kingdom-" plus the opponent's KingdomImage, for example "kingdom-3" for
        // image 3.
        kingSpec = FennoDexApplication.getSpecItem<IKingdom>("kingdom-" + enemy.KingdomImage);
        info();
    }

    private void info()
    {
        DKingdom My = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        // A nonzero KingCompetitionTime means the timer is running, so button 1 is shown in place
        // of button 0.
        if (My.KingCompetitionTime!=0)
        {

            KingCompetitionButton[1].gameObject.SetActive(true);
            KingCompetitionButton[0].gameObject.SetActive(false);
            GameEvent e = LuaUtil.createGameEvent("Game.UpdateKingTime");
            EventManager.Instance.pushEvent(e, gameObject);
        }
       
        fighting.text = enemy.KingFighting.ToString();
        // Needs at least four labels and four property values; "F0" rounds to a whole number, so
        // 123.6 shows as 124.
        for (int i = 0; i < 4; i++)
        {
            kingBattleProperty[i].text = enemy.KingBattleProperty[i].ToString("F0");
        }
        name.text = "LV." + enemy.Level + " " + enemy.Name;
        vipInfo();
        createKing();
        initSkill();
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "EnemyKingdom", enemy);

       
        inited = true;
    }

    private void refreshHero()
    {
        if (kingAnchor.childCount != 0)
        {
            // DestroyImmediate removes the old model at once, so only the new model remains under
            // the anchor.
            DestroyImmediate(kingAnchor.GetChild(0).gameObject);
            createKing();
        }
        else
        {
            createKing();
        }
    }


    private void vipInfo()
    {
        Dictionary<string, int> vipInfo = FennoDexApplication.Instance.Variables["RandEnemyVips"] as Dictionary<string, int>;
        int vipNum = vipInfo[enemy.Id_I];
        // Two-digit levels use both sprites, for example 12 gives "vipshuzi-1" and "vipshuzi-2";
        // single digits hide sprite "2", so 7 gives "vipshuzi-7".
        if (vipNum >= 10)
        {
            vipTrans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipNum.ToString().Substring(0, 1);
            vipTrans.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipNum.ToString().Substring(1, 1);
        }
        else
        {
            vipTrans.FindChild("2").gameObject.SetActive(false);
            vipTrans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipNum.ToString();
        }
    }

    void createKing()
    {
        GameObject hero = Instantiate(kingPrefab) as GameObject;
        LuaUtil.initGameObject(hero, kingAnchor, null);
        UIKingdomController heroCtrl = hero.GetComponent<UIKingdomController>();
        heroCtrl.setData(enemy);
        heroCtrl.refCameraTrans = cameraTrans;
        heroCtrl.turnRight();
        heroCtrl.setBaseAnimation("idle", 1f);
    }

    void initSkill()
    {
        // The spec's array is cloned so that overwriting entries below leaves the spec unchanged.
        string[] arr = kingSpec.SkillIdList == null ? null : (string[])kingSpec.SkillIdList.Clone();
        if (arr == null)
        {
            return;
        }
        // The first two ids stay from the spec and the rest come from the opponent: with five spec
        // ids, slots 2 to 4 take enemy.SkillList[0] to [2].
        for (int i = 0; i < arr.Length - 2; i++)
        {
            arr[i + 2] = enemy.SkillList[i];
        }
        if (skillAnchor.childCount == 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                GameObject obj = Instantiate(skillItem) as GameObject;
                LuaUtil.initGameObject(obj, skillAnchor, null);
                UIKingDetailSkillIconController uiSkill = obj.GetComponent<UIKingDetailSkillIconController>();
                ISkill spec = FennoDexApplication.getSpecItem<ISkill>(arr[i]);
                uiSkill.setInfo(spec);
            }
        }
        else
        {
            // Existing icons are reused, and at most as many are updated as are already there.
            for (int i = 0; i < arr.Length && i < skillAnchor.childCount; i++)
            {
                GameObject obj = skillAnchor.GetChild(i).gameObject;
                UIKingDetailSkillIconController uiSkill = obj.GetComponent<UIKingDetailSkillIconController>();
                ISkill spec = FennoDexApplication.getSpecItem<ISkill>(arr[i]);
                uiSkill.setInfo(spec);
            }
        }
    }

    void OnDisable()
    {
        // Turns the enemy item effects back on; Instance creates the king scene UI if none exists.
        UIKingSceneController.Instance.uiKingSceneItemState(true);
    }
}
