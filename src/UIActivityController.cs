/*
 * Builds an activity screen from the player's task list. init scans the tasks of type 4 and type
 * 5, works out which of ten activity categories are present, creates one icon per category in
 * ascending order and then opens the lowest one. Each init...Activity method switches to one of
 * four panels through changeBaseboard, reloads taskList through getTaskList, clears the old rows
 * and creates one row per task. getTaskList also sets curType and taskList, so the guards in the
 * panel methods and updateMarkIcon depend on the most recent call to it. The VIP and growth-plan
 * panels draw level numbers as one sprite per digit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIActivityController : UIController
{
    /// <summary>
    /// Prefab instantiated once per category by sortActivity to make its icon.
    /// </summary>
    public UnityEngine.Object activityIconObj;
    /// <summary>
    /// Row prefab used by every panel except the growth plan; its root must carry
    /// UIActivityVerticaltemControllercs.
    /// </summary>
    public UnityEngine.Object activityItem1;
    /// <summary>
    /// Row prefab for the growth-plan panel; its root must carry
    /// UIActivityHorizontalItemControllercs.
    /// </summary>
    public UnityEngine.Object activityItem2;
    /// <summary>
    /// Panel roots indexed by board number minus one; changeBaseboard shows exactly one of them.
    /// </summary>
    public GameObject[] baseboard;
    /// <summary>
    /// Grid for each panel, parallel to baseboard: entry i is the grid inside baseboard[i].
    /// </summary>
    public Transform[] baseGridTran;
    public UILabel activityName_1;
    public UILabel activityTime;
    public UILabel content_1;
    public UILabel activityName_2;
    public UILabel content_2;
    public UILabel activityName_3;
    public UILabel content_3_1;
    public UILabel content_3_2;
    public UILabel content_3_3;
    public UILabel content_4_1;
    public UILabel content_4_2;
    public UILabel content_4_3;
    public UILabel content_4_4;
    public UILabel content_4_5;
    public UISlider vipBar;
    public Transform vipNow;
    public Transform vipWill;
    public Transform vipEvent;
    public Transform growPlanVip;
    public UILabel vipLabel;
    public UILabel needDiamond;
    /// <summary>
    /// Holds the label text read just before needDiamond.text is overwritten in
    /// calculateSliderPrecent.
    /// </summary>
    private string needDiamondText;
    public Transform typeGridTrans;

    /// <summary>
    /// Grid of the visible panel, assigned only by changeBaseboard; every panel method adds its
    /// rows here after switching boards.
    /// </summary>
    private Transform girdTrans;
    /// <summary>
    /// Result of the most recent getTaskList call, replaced with a new list on each call.
    /// </summary>
    private List<DTask> taskList = new List<DTask>();
    /// <summary>
    /// Category ids (1 to 10) found in the player's tasks, with no duplicates because of the
    /// Contains checks in init.
    /// </summary>
    private List<int> typeList = new List<int>();
    /// <summary>
    /// Category id to its icon; updateMarkIcon looks up the open category here.
    /// </summary>
    private Dictionary<int, UIActivityIconItemControllercs> iconTable = new Dictionary<int, UIActivityIconItemControllercs>();
    private enum activityType
    {
        ACTIVITY_NEWWALFE = 1,
        ACTIVITY_LEVELAWARD = 2,
        ACTIVITY_ATTENDANCE = 3,
        ACTIVITY_VIPWALFE = 4,
        ACTIVITY_GROWTHPLAN = 5,
        ACTIVITY_CHARGEFEEDBACK = 6,
        ACTIVITY_DAILYCHARGE = 7,
        ACTIVITY_CONSUMERFEEDBACK = 8,
        ACTIVITY_EMIGRATED = 9,
        ACTIVITY_HOLIDAY = 10,
    }
    /// <summary>
    /// Every activityType value, in ascending order, so states[i] holds the value i + 1.
    /// </summary>
    private activityType[] states;
    /// <summary>
    /// Category of the open panel; 0 matches no member and means no panel is open, so no guard
    /// returns early.
    /// </summary>
    private activityType curType;
    /// <summary>
    /// String table from the app config; every localized label below is read from it by key.
    /// </summary>
    private JsonData str;

    void Start()
    {
        initBackground();
    }

    public override void init(object param)
    {
        DPlayerProfile playerProfile = HomeController.getPlayerProfile(false);
        List<DTask> tempTaskList = playerProfile.TaskList;
        // Enum.GetValues returns the values sorted by magnitude, so the array runs 1..10 and can
        // be indexed by value minus one.
        states = System.Enum.GetValues(typeof(activityType)) as activityType[];

        str = FennoDexApplication.Instance.Config["string"] as JsonData;
        // Registers this controller under "activyCtrl" in the shared variables; OnDestroy removes
        // the entry again.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"activyCtrl",this);


        foreach (DTask dTask in tempTaskList) {
            ITask task = FennoDexApplication.getSpecItem<ITask>(dTask.RefId);
            if (task == null)
            {
                // A task without a spec ends init here, so no icons are built and no panel is
                // opened.
                return;
            }
            // Converts the 1-based value in ConditionParam[0] to an index into states.
            int index = int.Parse(task.ConditionParam[0]) - 1;
            // For type 5, values 1 to 5 select categories 1 to 5; other values that stay in range
            // match no branch and add nothing.
            if (task.Type == 5)
            {
                if (states[index] == activityType.ACTIVITY_NEWWALFE && !typeList.Contains(1))
                {
                    typeList.Add(1);
                }
                else if (states[index] == activityType.ACTIVITY_LEVELAWARD && !typeList.Contains(2))
                {
                    typeList.Add(2);
                }
                else if (states[index] == activityType.ACTIVITY_ATTENDANCE && !typeList.Contains(3))
                {
                    typeList.Add(3);
                }
                else if (states[index] == activityType.ACTIVITY_VIPWALFE && !typeList.Contains(4))
                {
                    typeList.Add(4);
                }
                else if (states[index] == activityType.ACTIVITY_GROWTHPLAN && !typeList.Contains(5))
                {
                    typeList.Add(5);
                }

            }
            else if (task.Type == 4)
            {
                // Type 4 values are shifted past the five type-5 categories: ConditionParam[0] "2"
                // gives index 1 + 5 = 6, so states[6] is DAILYCHARGE and category 7 is added.
                // Values above 5 index past the end of states.
                index += 5;
                if (states[index] == activityType.ACTIVITY_CHARGEFEEDBACK && !typeList.Contains(6))
                {
                    typeList.Add(6);
                }
                else if (states[index] == activityType.ACTIVITY_DAILYCHARGE && !typeList.Contains(7))
                {
                    typeList.Add(7);
                }
                else if (states[index] == activityType.ACTIVITY_CONSUMERFEEDBACK && !typeList.Contains(8))
                {
                    typeList.Add(8);
                }
                else if (states[index] == activityType.ACTIVITY_EMIGRATED && !typeList.Contains(9))
                {
                    typeList.Add(9);
                }
                else if (states[index] == activityType.ACTIVITY_HOLIDAY && !typeList.Contains(10))
                {
                    typeList.Add(10);
                }
            }

        }

        //type进行排序
        typeList.Sort();
        // Icons are created in sorted order, so the icon row runs from category 1 upward.
        sortActivity();
        initBeginDetail();
      
    }
    #region function: 更新数据
    void adJustActivity()
    { 
    
    
    }
    
    /// <summary>
    /// Creates one icon per entry in typeList, in list order. Each icon gets its own task list
    /// through getTaskList, and its sprite number comes from a fixed category-to-sprite table.
    /// </summary>
    void sortActivity() 
    { 
        // Sprite number for the current icon. The table is 1→7, 2→8, 3→1, 4→9, 5→10, 6→2, 7→3,
        // 8→4, 9→5, 10→6.
        int type=0;
        for (int i = 0; i < typeList.Count; i++)
        {
            GameObject insGameObject = (GameObject)GameObject.Instantiate(activityIconObj);
            if (typeList[i] == 1)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "NewWalfe");
                type = 7;
            }
            else if (typeList[i] == 2)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "LevelAward");
                type = 8;
            }
            else if (typeList[i] == 3)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "Attendance");
                type = 1;
            }
            else if (typeList[i] == 4)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "VipWalfe");
                type = 9;
            }
            else if (typeList[i] == 5)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "GrowthPlan");
                type = 10;
            }
            else if (typeList[i] == 6)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "ChargeFeedBack");
                type = 2;
            }
            else if (typeList[i] == 7)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "DailyCharge");
                type = 3;
            }
            else if (typeList[i] == 8)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "ConsumerFeedBack");
                type = 4;
            }
            else if (typeList[i] == 9)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "Emigrated");
                type = 5;
            }
            else if (typeList[i] == 10)
            {
                LuaUtil.initGameObject(insGameObject, typeGridTrans, "Holiday");
                type = 6;
            }
            UIActivityIconItemControllercs iconItem = insGameObject.GetComponent<UIActivityIconItemControllercs>();
            // Add throws on a duplicate key, which typeList never holds because init checks
            // Contains before adding.
            iconTable.Add(typeList[i], iconItem);
            iconItem.ctrl = this;
            // getTaskList builds a new list on every call, so each icon keeps its own list, but
            // the call also moves curType to this category.
            iconItem.setData(getTaskList(typeList[i]));
            iconItem.icon.spriteName = "huodongicon" + type.ToString();
            UIButton iconBtn = iconItem.icon.gameObject.GetComponent<UIButton>();
            // The button's normal sprite is set to the same name, so the button does not switch
            // back to its prefab sprite.
            iconBtn.normalSprite = "huodongicon" + type.ToString();
        }
        // The icons' getTaskList calls leave curType on the last icon; no category is open yet.
        curType = 0;
    }
    /// <summary>
    /// Reloads the open category's tasks and passes them to its icon. It needs a category to be
    /// open: with curType 0 the lookup fails. It also replaces taskList, which the growth-plan
    /// refresh path reads.
    /// </summary>
    public void updateMarkIcon() 
    {
        iconTable[(int)curType].setData(getTaskList((int)curType));
    }
    #endregion
    #region function:初始化任务面板

    /// <summary>
    /// Each panel method below follows the same order: return if its category is already open, show
    /// its board, destroy the old rows, reload taskList (which sets curType), fill the labels, add
    /// one row per task and reposition the grid.
    /// </summary>
    public void initAttendanceActivity() 
    {
        if(curType == activityType.ACTIVITY_ATTENDANCE)
        {
            return;
        }
        // Must come before destroyGridItem, because changeBaseboard is what points girdTrans at
        // this panel's grid.
        changeBaseboard(2);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_ATTENDANCE);
        activityName_2.text = JsonUtil.getString(str, "ui.activity.name.Attendance");
        content_2.text = JsonUtil.getString(str , "ui.activity.description.Attendance");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);

            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            // The third argument is the task's RefId, passed to LuaUtil.initGameObject together
            // with the parent grid.
            LuaUtil.initGameObject(task, girdTrans,item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            // Each row receives its DTask and the string key "ui.task.description." plus the
            // RefId.
            taskItemView.setData(item, "ui.task.description."+item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        // Reposition lays out only the rows that exist now; the old rows are already gone because
        // destroyGridItem destroys them immediately.
        taskGrid.Reposition();
    }

    /// <summary>
    /// Uses board 1, which also has the activity time label.
    /// </summary>
    public void initChargeFeedBackActivity()
    {
        if (curType == activityType.ACTIVITY_CHARGEFEEDBACK)
        {
            return;
        }
        changeBaseboard(1);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_CHARGEFEEDBACK);
        
        activityName_1.text = JsonUtil.getString(str, "ui.activity.name.ChargeFeedBack");
        content_1.text = JsonUtil.getString(str, "ui.activity.description.ChargeFeedBack");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            // Overwritten for each task, so the label ends up with the last task's start and close
            // times. With no tasks it keeps whatever text it showed before.
            activityTime.text = JsonUtil.getString(str, "ui.activity.time") + getActivityTime(taskSpec.StartTime)+ " - " + getActivityTime(taskSpec.CloseTime);
            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description." + item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
    }
    
    public void initDailyChargeActivity()
    {
        if (curType == activityType.ACTIVITY_DAILYCHARGE)
        {
            return;
        }
        changeBaseboard(1);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_DAILYCHARGE);
        activityName_1.text = JsonUtil.getString(str, "ui.activity.name.DailyCharge");
        content_1.text = JsonUtil.getString(str, "ui.activity.description.DailyCharge");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            activityTime.text = JsonUtil.getString(str, "ui.activity.time") + getActivityTime(taskSpec.StartTime) + " - " + getActivityTime(taskSpec.CloseTime);
            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description."+item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
    }

    public void initConsumerFeedBackActivity()
    {
        if (curType == activityType.ACTIVITY_CONSUMERFEEDBACK)
        {
            return;
        }
        changeBaseboard(1);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_CONSUMERFEEDBACK);
        activityName_1.text = JsonUtil.getString(str, "ui.activity.name.ConsumerFeedBack");
        content_1.text = JsonUtil.getString(str, "ui.activity.description.ConsumerFeedBack");
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            activityTime.text = JsonUtil.getString(str, "ui.activity.time") + getActivityTime(taskSpec.StartTime) + " - " + getActivityTime(taskSpec.CloseTime);
            //实例化任务控制组件
            GameObject task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description."+item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
    }

    /// <summary>
    /// Unlike the loops above, this method takes the time range from the first task only, and only
    /// when there is at least one task.
    /// </summary>
    public void initEmigratedActivity() {
        if (curType == activityType.ACTIVITY_EMIGRATED)
        {
            return;
        }
        changeBaseboard(1);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_EMIGRATED);
        activityName_1.text = JsonUtil.getString(str, "ui.activity.name.EmigratedActivity");
        content_1.text = JsonUtil.getString(str, "ui.activity.description.EmigratedActivity");

        // With an empty list the time label keeps its previous text and no rows are created.
        if (taskList.Count != 0)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(taskList[0].RefId);
            activityTime.text = JsonUtil.getString(str, "ui.activity.time") + getActivityTime(taskSpec.StartTime) + " - " + getActivityTime(taskSpec.CloseTime);
            for (int i = 0; i < taskList.Count; i++)
            {
                //实例化任务控制组件
                GameObject task = (GameObject)GameObject.Instantiate(activityItem1);
                LuaUtil.initGameObject(task, girdTrans, taskList[i].RefId);
                UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
                taskItemView.setData(taskList[i], "ui.task.description."+taskList[i].RefId);
            }
        }
        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.Reposition();
    }

    /// <summary>
    /// Same steps as initEmigratedActivity, but taskList is sorted by ConditionParam[1] as a number
    /// instead of by the dash-split key.
    /// </summary>
    public void initHolidayActivity()
    {
        if (curType == activityType.ACTIVITY_HOLIDAY)
        {
            return;
        }
        changeBaseboard(1);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_HOLIDAY);
        activityName_1.text = JsonUtil.getString(str, "ui.activity.name.HolidayActivity");
        content_1.text = JsonUtil.getString(str, "ui.activity.description.HolidayActivity");
        if (taskList.Count != 0)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(taskList[0].RefId);
            activityTime.text = JsonUtil.getString(str, "ui.activity.time") + getActivityTime(taskSpec.StartTime) + " - " + getActivityTime(taskSpec.CloseTime);
            for (int i = 0; i < taskList.Count; i++)
            {
                //实例化任务控制组件
                GameObject task = (GameObject)GameObject.Instantiate(activityItem1);
                LuaUtil.initGameObject(task, girdTrans, taskList[i].RefId);
                UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
                taskItemView.setData(taskList[i], "ui.task.description." + taskList[i].RefId);
            }
        }
        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.Reposition();
    }

    public void initNewWalfeActivity()
    {
        if (curType == activityType.ACTIVITY_NEWWALFE)
        {
            return;
        }
        changeBaseboard(2);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_NEWWALFE);
        activityName_2.text = JsonUtil.getString(str, "ui.activity.name.NewWalfe");
        content_2.text = JsonUtil.getString(str, "ui.activity.description.NewWalfe");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description." + item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
    }

    public void initLevelAwardActivity()
    {
        if (curType == activityType.ACTIVITY_LEVELAWARD)
        {
            return;
        }
        changeBaseboard(2);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_LEVELAWARD);
        activityName_2.text = JsonUtil.getString(str, "ui.activity.name.LevelAward");
        content_2.text = JsonUtil.getString(str, "ui.activity.description.LevelAward");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description." + item.RefId);
        }

        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
    }

    /// <summary>
    /// Uses board 3 and adds the VIP progress display after the rows.
    /// </summary>
    public void initVipWalfeActivity()
    {
        if (curType == activityType.ACTIVITY_VIPWALFE)
        {
            return;
        }
        changeBaseboard(3);
        destroyGridItem(girdTrans);
        getTaskList((int)activityType.ACTIVITY_VIPWALFE);
        activityName_3.text = JsonUtil.getString(str, "ui.activity.name.VipWalfe");
        content_3_1.text = JsonUtil.getString(str, "ui.activity.description.VIP1");
        content_3_2.text = JsonUtil.getString(str, "ui.activity.description.VIP2");
        content_3_3.text = JsonUtil.getString(str, "ui.activity.description.VIP3");
        GameObject task = null;
        foreach (DTask item in taskList)
        {
            ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(item.RefId);
            //实例化任务控制组件
            task = (GameObject)GameObject.Instantiate(activityItem1);
            LuaUtil.initGameObject(task, girdTrans, item.RefId);
            UIActivityVerticaltemControllercs taskItemView = task.GetComponent<UIActivityVerticaltemControllercs>();
            taskItemView.setData(item, "ui.task.description." + item.RefId);
        }
        UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
        taskGrid.gameObject.SetActive(true);
        taskGrid.Reposition();
        // Passes the vipNow field itself, so the current-level digits go to the field's transform.
        initVipInfo(vipNow);
    }

    /// <summary>
    /// The inverted guard gives two paths. Opening the panel from another category rebuilds it with
    /// horizontal rows on board 4. Calling it again while open refreshes the existing rows in place
    /// from taskList.
    /// </summary>
    public void initGrowthPlanActivity()
    {
        if (curType != activityType.ACTIVITY_GROWTHPLAN)
        {
            changeBaseboard(4);
            destroyGridItem(girdTrans);
            getTaskList((int)activityType.ACTIVITY_GROWTHPLAN);
            content_4_1.text = JsonUtil.getString(str, "ui.activity.description.GrowthPlan1");
            content_4_2.text = JsonUtil.getString(str, "ui.activity.description.GrowthPlan2");
            content_4_3.text = JsonUtil.getString(str, "ui.activity.description.GrowthPlan3");
            content_4_4.text = JsonUtil.getString(str, "ui.activity.description.GrowthPlan4");
            content_4_5.text = JsonUtil.getString(str, "ui.activity.description.GrowthPlan5");
            // Shows the VIP level limit of growth plan spec "1" on growPlanVip.
            gropPlanDetailInfo(growPlanVip);
            GameObject task = null;
            for (int i = 0; i < taskList.Count; i++)
            {
                ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(taskList[i].RefId);
                //实例化任务控制组件
                task = (GameObject)GameObject.Instantiate(activityItem2);
                LuaUtil.initGameObject(task, girdTrans, taskList[i].RefId);
                UIActivityHorizontalItemControllercs taskItemView = task.GetComponent<UIActivityHorizontalItemControllercs>();
                taskItemView.setData(taskList[i], "ui.task.description." + taskList[i].RefId);
            }

            UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();

            taskGrid.Reposition();
        }
        else {
            // Pairs child i with taskList[i], so it relies on the rows still being in the same
            // order and on taskList holding at least as many tasks as there are rows. Call
            // updateMarkIcon first to load fresh task data.
            for (int i = 0; i < girdTrans.childCount; i++)
            {
                GameObject gird = girdTrans.GetChild(i).gameObject;
                UIActivityHorizontalItemControllercs taskItemView = gird.GetComponent<UIActivityHorizontalItemControllercs>();
                taskItemView.setData(taskList[i], "ui.task.description." + taskList[i].RefId);
            }
            UIGrid taskGrid = girdTrans.gameObject.GetComponent<UIGrid>();
            taskGrid.Reposition();
        }
        
    }
    #endregion

    /// <summary>
    /// 改变底板控件的显示
    /// </summary>
    public void changeBaseboard(int type)
    {
        // type is 1-based: type 2 shows baseboard[1] and selects baseGridTran[1]. A type outside
        // 1..Length hides every board and leaves girdTrans unchanged.
        for (int i = 0; i < baseboard.Length; i++)
        {

            if (i+1 == type)
            {
                baseboard[i].SetActive(true);
                girdTrans = baseGridTran[i];
                // Scrolls the selected grid's scroll view back to its start position.
                girdTranRepostion(girdTrans);
            }
            else
            {
                baseboard[i].SetActive(false);
            }
        }
    }
    #region function:工具类

    /// <summary>
    /// Sets curType to id as a side effect and replaces taskList with a new list before returning
    /// it. A task matches when its type is 4 or 5 and its ConditionParam[0] equals id, after adding
    /// 5 for type 4. So a type 4 task with "3" gives 8, the ConsumerFeedBack category.
    /// </summary>
    public List<DTask> getTaskList(int id) 
    {
        curType = (activityType)id;
        DPlayerProfile playerProfile = HomeController.getPlayerProfile(false);
        taskList = new List<DTask>();
        foreach (DTask dTask in playerProfile.TaskList)
        {
            ITask task = FennoDexApplication.getSpecItem<ITask>(dTask.RefId);
            // Unlike init, the value is not reduced by one here, because it is compared with the
            // 1-based category id rather than used as an array index.
            int index = int.Parse(task.ConditionParam[0]);
            if (task.Type == 4)
            {
                index += 5;
            }
            if (index == id)
            {
                if (task.Type == 4 || task.Type == 5)
                {
                    taskList.Add(dTask);
                }
            }
        }
        if (curType == activityType.ACTIVITY_EMIGRATED)
        {
            // The Emigrated category is ordered by the dash-split key in ConditionParam[1]; all
            // other categories use its integer value. List.Sort is unstable, so tasks with equal
            // keys may appear in any order.
            taskList.Sort(new Comparison<DTask>(ListTaskEmigratedActivity));
        }
        else {
            taskList.Sort(new Comparison<DTask>(ListCamparer));
        }
        
        return taskList;
    }
    /// <summary>
    /// Opens the first entry of the sorted typeList, which is the smallest category id. With no
    /// categories nothing opens and curType stays 0.
    /// </summary>
    public void initBeginDetail() 
    {
        if (typeList.Count != 0)
        {
            int id = typeList[0];
            if (id == 3)
            {
                initAttendanceActivity();
            }
            else if (id == 1)
            {
                initNewWalfeActivity();
            }
            else if (id == 2)
            {
                initLevelAwardActivity();
            }
            else if (id == 9) 
            {
                initEmigratedActivity();
            }
            else if (id == 10)
            {
                initHolidayActivity();
            }
            else if (id == 7)
            {
                initDailyChargeActivity();
            }
            else if (id == 8)
            {
                initConsumerFeedBackActivity();
            }
            else if (id == 4)
            {
                initVipWalfeActivity();
            }
            else if (id == 5)
            {
                initGrowthPlanActivity();
            }
            else if (id == 6)
            {
                initChargeFeedBackActivity();
            }
            
            
            
        }
    }

    /// <summary>
    /// Collects the children first, then destroys them. DestroyImmediate detaches a child at once,
    /// so destroying inside the GetChild(i) loop would shift the indexes and skip every other
    /// child. Immediate rather than deferred destruction keeps the old rows out of the Reposition
    /// call that follows in the same frame.
    /// </summary>
    public void destroyGridItem(Transform grid) {
        if (grid.childCount != 0)
        {
            List<GameObject> gameObjectList = new List<GameObject>();
            for (int i = 0; i < grid.childCount; i++)
            {
                GameObject taskItem = grid.GetChild(i).gameObject;
                gameObjectList.Add(taskItem);
            }
            if (gameObjectList.Count != 0)
            {
                for (int i = 0; i < gameObjectList.Count; i++)
                {
                    GameObject.DestroyImmediate(gameObjectList[i]);
                }
            }
        }
    
    }

    /// <summary>
    /// Shows a level number as digit sprites on the children "1" and "2" of trans: 12 gives
    /// "vipshuzi-1" and "vipshuzi-2", while 7 gives "vipshuzi-7" on "1" with "2" hidden.
    /// </summary>
    private void gropPlanDetailInfo(Transform trans)
    {
        IGrowthPlan unitIncreaseGrowth = FennoDexApplication.getSpecItem<IGrowthPlan>("1");
        int vipLvLimit = unitIncreaseGrowth.VipLvLimit;
        if (vipLvLimit >= 10)
        {
            trans.FindChild("2").gameObject.SetActive(true);
            trans.FindChild("1").gameObject.SetActive(true);
            // Only the first two digits are used, so this branch assumes a two-digit limit.
            trans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLvLimit.ToString().Substring(0, 1);
            trans.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLvLimit.ToString().Substring(1, 1);
        }
        else {
            trans.FindChild("2").gameObject.SetActive(false);
            trans.FindChild("1").gameObject.SetActive(true);
            trans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLvLimit.ToString();
        }
    }

    /// <summary>
    /// Fills the VIP bar and shows the current and next level as two digit sprites each. Level 12
    /// shows 1,2 now and 1,3 next. Level 3 shows 0,3 and 0,4. Level 9 shows 0,9 and 1,0, through (9
    /// + 1) % 10. At level 15 or more the whole progress display is hidden.
    /// </summary>
    public void initVipInfo(Transform vipNow)
    {
        DPlayerProfile playerProfile =FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DVip playerVip = FennoDexApplication.Instance.Variables["DVip"] as DVip;
        int vipLev = playerVip.VipLevel;
        // Must run before the digit code, because calculateSliderPrecent also writes needDiamond
        // and vipLabel.
        vipBar.value = calculateSliderPrecent(playerVip.VipLevel, playerVip.VipExp);
        int tempLevel = playerVip.VipLevel;
        if (tempLevel >= 15)
        {
            tempLevel = 14;
        }
        if (vipLev >= 10)
        {
            vipNow.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLev.ToString().Substring(0, 1);
            vipNow.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLev.ToString().Substring(1, 1);
            if (vipLev < 15)
            {
                vipWill.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + (vipLev + 1).ToString().Substring(0, 1);
                vipWill.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + (vipLev + 1).ToString().Substring(1, 1);
            }
            else {
                vipNow.gameObject.SetActive(false);
                vipWill.gameObject.SetActive(false);
                vipBar.gameObject.SetActive(false);
                vipLabel.gameObject.SetActive(false);
                needDiamond.gameObject.SetActive(false);
            }
        }
        else
        {
            // Below 10 the first digit is always 0; at level 0 the second child is hidden, so only
            // a single 0 shows.
            vipNow.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-0";
            if (vipLev == 0)
            {
                vipNow.FindChild("2").gameObject.SetActive(false);
            }
            else {

                vipNow.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLev.ToString();
            }
            
            
            if (vipLev == 9)
            {
                vipWill.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-1";
            }
            else
            {
                vipWill.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-0";
            }
            vipWill.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + ((vipLev + 1) % 10).ToString();
        }
    }

    /// <summary>
    /// Returns progress within the current level: with level exp 100, next level exp 300 and exp
    /// 150, the result is 50 / 200 = 0.25. The need label gets (300 - 150) * 10 = 1500 and vipLabel
    /// reads "1500/3000". Level 15 or more returns a full bar and hides the need label.
    /// </summary>
    private float calculateSliderPrecent(int level, long exp)
    {
        if (level >= 15)
        {
            needDiamond.gameObject.SetActive(false);
            return 1;
        }
        // The label's current text is used as the key or template passed to JsonUtil.getString,
        // together with the remaining amount.
        needDiamondText = needDiamond.text;
        IVip curLevel = FennoDexApplication.getSpecItem<IVip>(level.ToString());
        IVip nextLevel = FennoDexApplication.getSpecItem<IVip>((level+1).ToString());
        long curExp = curLevel.Exp;
        long nextExp = nextLevel.Exp;
        // Casting the numerator to float makes this a floating-point division, not a truncating
        // long division.
        float percent = (float)(exp - curExp) / (nextExp - curExp);
        needDiamond.text = JsonUtil.getString(null, needDiamondText, (nextExp-exp)*10); 
        vipLabel.text = (10*exp).ToString() + '/' + (10*nextExp).ToString();
        return percent;
    }

    /// <summary>
    /// Takes the first twelve characters as fixed fields: "abcdefghijkl" becomes "abcd/ef/gh
    /// ij:kl". A shorter string throws ArgumentOutOfRangeException from Substring.
    /// </summary>
    public string getActivityTime(string time) 
    {
        string timeStr = null;
        timeStr = time.Substring(0 , 4) + "/" + time.Substring(4,2) + "/" + time.Substring(6,2) + " " + time.Substring(8,2) + ":" + time.Substring(10,2);
        return timeStr;
    }
    #endregion

    void OnDestroy() {
        FennoDexApplication.Instance.Variables.Remove("activyCtrl");
    }

    /// <summary>
    /// Orders tasks ascending by ConditionParam[1] parsed as an int; a value that is not a number
    /// throws FormatException during the sort.
    /// </summary>
    int ListCamparer(DTask left, DTask right)
    {
        int lvLeft = int.Parse(FennoDexApplication.getSpecItem<ITask>(left.RefId).ConditionParam[1]);
        int lvRight = int.Parse(FennoDexApplication.getSpecItem<ITask>(right.RefId).ConditionParam[1]);
        if (lvLeft  == lvRight)
        {
            return 0;
        }
        else if (lvLeft < lvRight)
        {
            return -1;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// Splits ConditionParam[1] on '-', drops the first part and joins parts 1 to 3 into one
    /// number: "x-12-05-08" gives 120508. It needs at least four parts. A joined value above
    /// int.MaxValue throws OverflowException.
    /// </summary>
    int ListTaskEmigratedActivity(DTask left, DTask right) {
        string timeLeft = FennoDexApplication.getSpecItem<ITask>(left.RefId).ConditionParam[1];
        string timeRight = FennoDexApplication.getSpecItem<ITask>(right.RefId).ConditionParam[1];
        string[] timeLeftArr = timeLeft.Split('-');
        string[] timeRightArr = timeRight.Split('-');
        int timeLeftInt = int.Parse(timeLeftArr[1] + timeLeftArr[2] + timeLeftArr[3]);
        int timeRightInt = int.Parse(timeRightArr[1] + timeRightArr[2] + timeRightArr[3]);
        if (timeLeftInt == timeRightInt)
        {
            return 0;
        }
        else if (timeLeftInt < timeRightInt)
        {
            return -1;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// The grid's parent must carry a UIScrollView; ResetPosition moves the view back to its start
    /// after a panel switch.
    /// </summary>
    private void girdTranRepostion(Transform girdTrans) {
        UIScrollView girdScroll = girdTrans.parent.GetComponent<UIScrollView>();
        girdScroll.ResetPosition();
    }
}
