/*
 * Fills the current dungeon with free heroes when the player asks for automatic placement. sort()
 * splits each free hero of job 1, 2 or 3 into three job buckets held in param and orders each
 * bucket by strength. onClick rebuilds those buckets, picks up to five heroes round by round,
 * keeps as many as the dungeon still has room for, and posts them in one FILL_DUNGEON request.
 * handleHttpMessage applies the server reply to player data, the home dungeon view and the info
 * panel. resetParam() refills the buckets after each click.
 */
using UnityEngine;
using FennoDex.Delegate;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.UI;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;

public class AutoAllocateDungeonDelegate:UIDelegate
{
    /// <summary>
    /// Supplies the dungeon through its data field; its Heros count is taken as the number of
    /// places already filled, and it is given the dungeon from the server reply.
    /// </summary>
    public UIUndergroundInfoController uiRootCtrl;

    /// <summary>
    /// Within this class it only holds each hero while the heroes about to be sent are checked.
    /// </summary>
    private DHero heroData;
    private DHero captainData;
    private DHero friendHeroData;
    /// <summary>
    /// Shared hero list read from the application variables in sort(); both the bucketing and the
    /// id lookup of picked heroes go through it.
    /// </summary>
    private List<DHero> heroList = null;
    /// <summary>
    /// Set to 5 in sort(); it caps the picks per click and the dungeon's size.
    /// </summary>
    private int maxTeamNum;
    private DDungeon dungeon;
    private IDungeon dungeonInfo;
    /// <summary>
    /// Heroes already in the dungeon when sort() last ran; 5 minus this is the room left, e.g. 3
    /// present leaves room for 2.
    /// </summary>
    private int currentHeroNum;

    /// <summary>
    /// Selection state for one job bucket: its candidate list, the hero currently chosen, that
    /// hero's power score and list position, and whether the last scan moved the choice.
    /// </summary>
    private struct AutoAllocateParam
    {
        public List<DHero> heroList;
        public DHero selectedHero;
        public float battleProperty;
        public bool isUpdate;
        public int index;
        public int space;

        /// <summary>
        /// Drops the chosen hero from the bucket so a later round cannot pick it again.
        /// </summary>
        public void removeSelectedHero()
        {
            if (heroList != null)
            {
                heroList.Remove(selectedHero);
            }
        }
    }

    /// <summary>
    /// One entry per job, index 0 for job 1 through index 2 for job 3. Because the struct is a
    /// value type, the code changes the array elements in place through param[k]; writes to a local
    /// copy of an entry would not reach the array.
    /// </summary>
    private AutoAllocateParam[] param = new AutoAllocateParam[3];

    public AutoAllocateDungeonDelegate()
    {
        
    }

    /// <summary>
    /// Unity calls this before the first frame, so the buckets exist before any click.
    /// </summary>
    void Start()
    {
        sort();
    }

    /// <summary>
    /// Recreates the bucket lists on each call, so repeated calls do not stack up duplicates. Only
    /// heroes whose DungeonId equals the empty string count as free; job 1 is ordered by defence
    /// with element as tiebreak, jobs 2 and 3 by power, strongest first.
    /// </summary>
    public void sort()
    {
        heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
        dungeon = uiRootCtrl.data;
        // The spec supplies the element attribute that sortBySpaceAndDefend reads, so it must be
        // set before the job 1 sort below.
        dungeonInfo = FennoDexApplication.getSpecItem<IDungeon>(dungeon.RefId);
        for (int i = 0; i < 3; i++)
        {
            param[i].heroList = new List<DHero>();
        }

        foreach (DHero hero in heroList)
        {
            IHero newHero = FennoDexApplication.getSpecItem<IHero>(hero.RefId);

            switch (newHero.Job)
            {
                case 1:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[0].heroList.Add(hero);
                    }
                    break;

                case 2:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[1].heroList.Add(hero);
                    }
                    break;

                case 3:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[2].heroList.Add(hero);
                    }
                    break;

                default:
                    break;
            }
        }
        param[0].heroList.Sort(sortBySpaceAndDefend);
        param[1].heroList.Sort(sortBySpaceAndPower);
        param[2].heroList.Sort(sortBySpaceAndPower);
        currentHeroNum = uiRootCtrl.data.Heros.Count;
        maxTeamNum = 5;
    }


    public void onClick(GameObject obj)
    {
        // A full dungeon stops here, before any sorting or request.
        if (uiRootCtrl.data.Heros.Count == 5)
        {
            UIManager.Instance.popConfirmDlg("ui.error.hero.full");
            return;
        }
        // Collects picked hero ids keyed by pick order as the strings "0", "1", and so on; the
        // send step reads them back in that order.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        int heroNum = 0;
        // Guards the one-time re-sort of job 1 by power after the first commit of picks.
        bool printLog = true;
        int j = 0;
        sort();

        // Each round picks at most one hero per job; heroNum counts picks over all rounds and
        // stops new picks once it reaches five, e.g. three picks in round one and two in round
        // two.
        for (int i = 0; i < maxTeamNum; i++)
        {
            for (int k = 0; k < 3; k++)
            {
                // The head of each non-empty bucket starts as the round's choice, scored by power:
                // BattleBuff[0] plus the first battle attribute.
                if (param[k].heroList.Count > 0 && heroNum < maxTeamNum)
                {
                    IHero heroInfo = FennoDexApplication.getSpecItem<IHero>(param[k].heroList[0].RefId);
                    float[] fl = new float[heroInfo.BattleProperty.Length];
                    fl = LuaUtil.getBattleAttribute(param[k].heroList[0]);

                    param[k].selectedHero = param[k].heroList[0];
                    param[k].isUpdate = true;
                    param[k].battleProperty = (float)param[k].selectedHero.BattleBuff[0] + fl[0];
                    heroNum++;

                    if (k == 0 && heroNum == 0)
                    {
                        heroNum++;
                    }
                }
            }

            // Each pass rescans every bucket whose choice moved in the previous pass, looking past
            // the current position for the first hero with a higher power score. Example: job 1
            // power scores in list order 40, 60, 55 start on 40, move to 60, then stop because 55
            // is lower, so 60 is picked. A bucket sorted by power keeps its head.
            for (int q = 0; q < heroList.Count; q++)
            {
                for (int k = 0; k < 3; k++)
                {
                    if (param[k].selectedHero != null)
                    {
                        if (param[k].isUpdate)
                        {
                            param[k].isUpdate = false;
                            // Starts one past the current choice; index is 0 for the initial
                            // choice at position 0.
                            for (int r = param[k].index + 1; r < param[k].heroList.Count; r++)
                            {
                                IHero heroInfo = FennoDexApplication.getSpecItem<IHero>(param[k].heroList[r].RefId);
                                float[] fl = new float[heroInfo.BattleProperty.Length];
                                fl = LuaUtil.getBattleAttribute(param[k].heroList[r]);


                                float battleNum = 0;
                                battleNum = ((float)param[k].heroList[r].BattleBuff[0]) + fl[0];

                                if (battleNum > param[k].battleProperty && param[k].selectedHero.DungeonId.Equals(string.Empty))
                                {
                                    param[k].selectedHero = param[k].heroList[r];
                                    param[k].isUpdate = true;
                                    param[k].index = r;
                                    param[k].battleProperty = battleNum;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        param[k].isUpdate = false;
                    }
                }
                // When no bucket moved in a pass, each choice that is still free is committed: its
                // id goes into dict under the next key and it leaves its bucket.
                if (!param[0].isUpdate && !param[1].isUpdate && !param[2].isUpdate)
                {
                    for (int v = 0; v < 3; v++)
                    {
                        if (param[v].selectedHero != null && param[v].selectedHero.DungeonId.Equals(string.Empty))
                        {
                            dict.Add(j.ToString(), param[v].selectedHero.Id_I);
                            param[v].removeSelectedHero();
                            param[v].selectedHero = null;
                            j++;
                        }
                    }

                    if (printLog)
                    {
                        printLog = false;
                        param[0].heroList.Sort(sortBySpaceAndPower);
                    }
                    // Ends the scan passes for this round once the picks are committed.
                    break;
                }

            }
            // Clears the round's choices so the next round starts from the new heads; job 1 stays
            // sorted by power from here on, so later rounds rank job 1 heroes by power rather than
            // defence.
            for (int d = 0; d < 3; d++)
            {
                if (d == 0)
                {
                    param[d].heroList.Sort(sortBySpaceAndPower);
                }
                param[d].selectedHero = null;
                param[d].index = 0;
                param[d].battleProperty = 0;
                param[d].isUpdate = false;
                param[d].space = 0;
            }
        }

        List<DHero> sendHeroList = new List<DHero>();
        // Keeps only the earliest picks that fit, e.g. five picks with three heroes present sends
        // keys "0" and "1"; each id is looked up in heroList by Id_I.
        if (dict.Count > (maxTeamNum - currentHeroNum))
        {
            for (int i = 0; i < (maxTeamNum - currentHeroNum); i++)
            {
                string heroId = dict[i.ToString()];
                DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                sendHeroList.Add(hero);
            }
        }
        else
        {
            for (int i = 0; i < dict.Count; i++)
            {
                string heroId = dict[i.ToString()];
                DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                sendHeroList.Add(hero);
            }
        }

        
        List<string> heroIdList = new List<string>();
        for (int i = 0; i < sendHeroList.Count; i++)
        {
            heroData = sendHeroList[i];
            // A hero already assigned to a dungeon aborts the whole request with an error,
            // returning before resetParam runs.
            if (heroData.DungeonId != null && !heroData.DungeonId.Equals(string.Empty))
            {
                UIManager.Instance.popErrorDlg("error.client.dungeon.heroBusy");
                return;
            }
            heroIdList.Add(heroData.Id_I);
        }

        if (heroIdList.Count != 0)
        {
            // The request targets the dungeon id kept in the application variables; the reply
            // arrives in handleHttpMessage, which hides the waiting indicator shown here.
            string currentDungeonId = FennoDexApplication.Instance.Variables["current_dungeon_id"] as string;

            HttpRequest req = HttpRequest.createInstance(typeof(MDungeonOperation));
            req.HandleMessage = new RequestCallback(handleHttpMessage);
            MDungeonOperation ret = req.RequestData as MDungeonOperation;
            ret.OpType = MDungeonOperationConstants.FILL_DUNGEON;
            ret.DungeonId = currentDungeonId;
            ret.HeroIdList = heroIdList;

            HttpTransport.Instance.post(req);
            UIManager.waiting.show();
        }

        // With nothing sent, explains why: an empty hero list, or no hero whose DungeonId is
        // "null" or empty. If a free hero exists, no message is shown.
        if (sendHeroList.Count == 0)
        {
            bool flag = false;
            foreach (DHero hero in heroList)
            {
                if (hero.DungeonId.Equals("null") || hero.DungeonId.Equals(string.Empty))
                {
                    flag = true;
                    break;
                }
            }
            if (heroList.Count == 0)
            {
                UIManager.Instance.popConfirmDlg("ui.error.no.hero");
            }
            else if (!flag)
            {
                UIManager.Instance.popConfirmDlg("ui.error.no.more.hero");
            }
        }
        // Refills the buckets from heroList for the next click.
        resetParam();
    }

    /// <summary>
    /// Orders heroes by power, BattleBuff[0] plus the first battle attribute, highest first: with
    /// left 80 and right 100 it returns 1, so right goes before left. Equal scores compare as 0.
    /// </summary>
    private int sortBySpaceAndPower(DHero left, DHero right)
    {
        IHero leftHero = FennoDexApplication.getSpecItem<IHero>(left.RefId);
        IHero rightHero = FennoDexApplication.getSpecItem<IHero>(right.RefId);
        float[] fl = new float[leftHero.BattleProperty.Length];
        fl = LuaUtil.getBattleAttribute(left);


        float[] fl2 = new float[rightHero.BattleProperty.Length];
        fl2 = LuaUtil.getBattleAttribute(right);

        float leftNum = 0;
        float rightNum = 0;
        

        leftNum = ((float)left.BattleBuff[0]) + fl[0];
        rightNum = ((float)right.BattleBuff[0]) + fl2[0];

        if (leftNum == rightNum)
        {
            return 0;
        }

        if (leftNum < rightNum)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Like the power order but on BattleBuff[1] plus the second battle attribute. Equal defence
    /// falls back to each hero's element value for the dungeon's Attribute, which is 1-based, so
    /// Attribute 2 reads index 1 of both ElementBuff and ElementProperty. It needs dungeonInfo from
    /// sort().
    /// </summary>
    private int sortBySpaceAndDefend(DHero left, DHero right)
    {
        IHero leftHero = FennoDexApplication.getSpecItem<IHero>(left.RefId);
        IHero rightHero = FennoDexApplication.getSpecItem<IHero>(right.RefId);
        float[] fl = new float[leftHero.BattleProperty.Length];
        fl = LuaUtil.getBattleAttribute(left);

        float[] fl2 = new float[rightHero.BattleProperty.Length];
        fl2 = LuaUtil.getBattleAttribute(right); 

        float leftNum = 0;
        float rightNum = 0;

        leftNum = ((float)left.BattleBuff[1]) + fl[1];
        rightNum = ((float)right.BattleBuff[1]) + fl2[1];

        if (leftNum == rightNum)
        {
            int leftElement = left.ElementBuff[dungeonInfo.Attribute - 1] + leftHero.ElementProperty[dungeonInfo.Attribute - 1];
            int rightElement = right.ElementBuff[dungeonInfo.Attribute - 1] + rightHero.ElementProperty[dungeonInfo.Attribute - 1];
            if (leftElement == rightElement)
            {
                return 0;
            }
            if (leftElement < rightElement)
            {
                return 1;
            }
            return -1;
        }

        if (leftNum < rightNum)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Clears each bucket's choice and refills its list in the same way as sort(), reusing the
    /// existing lists and the dungeonInfo that sort() set.
    /// </summary>
    private void resetParam()
    {
        for (int i = 0; i < 3; i++)
        {
            param[i].heroList.Clear();
            param[i].selectedHero = null;
            param[i].index = 0;
            param[i].battleProperty = 0;
            param[i].isUpdate = true;
            param[i].space = 0;
        }


        foreach (DHero hero in heroList)
        {
            IHero newHero = FennoDexApplication.getSpecItem<IHero>(hero.RefId);

            switch (newHero.Job)
            {
                case 1:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[0].heroList.Add(hero);
                    }
                    break;

                case 2:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[1].heroList.Add(hero);
                    }
                    break;

                case 3:
                    if (hero.DungeonId.Equals(string.Empty))
                    {
                        param[2].heroList.Add(hero);
                    }
                    break;

                default:
                    break;
            }
        }
        param[0].heroList.Sort(sortBySpaceAndDefend);
        param[1].heroList.Sort(sortBySpaceAndPower);
        param[2].heroList.Sort(sortBySpaceAndPower);
    }

    /// <summary>
    /// Applies the fill result: hero list, profile and dungeon data are updated, then the dungeon's
    /// controller on the home screen, found through the reply's Layer, gets the new data.
    /// </summary>
    private void handleHttpMessage(IRequest req)
    {
        MDungeonOperation ret = MessageUtil.getResponseData(req) as MDungeonOperation;
        K0Util.instance.updatePlayerDataList("HeroList", ret.ResHeroList);
        K0Util.instance.updatePlayerData(ret.ResPlayerProfile);

        DDungeon DDungeon = K0Util.instance.updatePlayerData("DungeonList", ret.ResDungeon) as DDungeon;


        GameObject homeObject = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeObject.GetComponent<HomeController>();
        DungeonController dunCtrl = homeCtrl.underTable[DDungeon.Layer];
        dunCtrl.setData(DDungeon);
        // monsterTable is read with keys 1 through its Count; each monster is given the new
        // dungeon and has its top bubble refreshed.
        for (int i = 0; i < homeCtrl.underTable[DDungeon.Layer].monsterTable.Count; i++)
        {
            homeCtrl.underTable[DDungeon.Layer].monsterTable[i + 1].dungeonData = DDungeon;
            homeCtrl.underTable[DDungeon.Layer].monsterTable[i + 1].SetTopBubble();
        }
        uiRootCtrl.dungeonInfo(ret.ResDungeon);

        K0Util.instance.checkMessageExtension(ret);

        UIManager.waiting.hide();
    }
}
