/*
 * Runs a single shared state machine that plays numbered steps built from INewb spec items, one
 * state per step. One of the three init overloads fills newbSteps with specs and newbStates with a
 * NewbStep subclass for each consecutive Idx from curRecord. executeNextStep then pops the current
 * state, pushes the state for curRecord and advances curRecord; while isNewB is set it also skips
 * steps whose finish condition already holds and posts progress as an MPlayerProfileOperation. run
 * and processEvent forward to the pushed step, which calls executeNextStep again when it is done.
 * reset empties all of this shared state.
 */
using UnityEngine;
using com.model.bean.game.spec;
using System.Collections.Generic;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;

public class NewbFSM : FSM
{
    /// <summary>
    /// Created on first read of instance; nothing in this class replaces it, so reset is how it is
    /// reused.
    /// </summary>
    private static NewbFSM _instance = null;
    /// <summary>
    /// Invoked when executeNextStep runs past the last built state; only the dialogue overload of
    /// init sets it.
    /// </summary>
    private CallBack newbStepFinishCallBack;
    /// <summary>
    /// Specs keyed by Idx; Add throws on a duplicate Idx, so two matching specs with the same Idx
    /// stop init.
    /// </summary>
    private Dictionary<int, INewb> newbSteps = new Dictionary<int, INewb>();
    /// <summary>
    /// States keyed by the same Idx; only consecutive Idx values from the start index get a state,
    /// so a gap ends the sequence.
    /// </summary>
    private Dictionary<int, NewbStep> newbStates = new Dictionary<int, NewbStep>();
    /// <summary>
    /// Highest Idx seen. The level overload only raises it, reset sets it to 0, and isRunning
    /// compares curRecord against it.
    /// </summary>
    private int endRocord = 0;

    public static NewbFSM instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NewbFSM();
            }
            return _instance;
        }
    }

    public void init()
    {
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // With the execute_newb constant off, curRecord becomes -1 and nothing is built, so
        // shouldBeRun stays false and isNewB keeps its old value.
        bool executeNewb = (bool)FennoDexApplication.Instance.Constant["execute_newb"];
        if (executeNewb)
        {
            curRecord = playerProfile.NewbRecord;
        }else{
			curRecord = -1;
			return ;
		}
        // A negative saved record skips building, but timeScale and isNewB are still set below.
        if (curRecord >= 0)
        {
            Dictionary<string, object>.ValueCollection specCol = FennoDexApplication.getAllSpecItem<INewb>();
            foreach (INewb spec in specCol)
            {
                // Only PlotType 1 specs with LimitLevel 0 belong to this sequence; other levels
                // load through init(int).
                if (spec.PlotType == 1 && spec.LimitLevel == 0)
                {
                    if (spec.Idx > endRocord)
                    {
                        endRocord = spec.Idx;
                    }
                    newbSteps.Add(spec.Idx, spec);
                }
            }
            INewb itemSpec = null;
            // A saved record with no matching spec returns before isNewB is set.
            if (!newbSteps.TryGetValue(curRecord, out itemSpec))
            {
                return;
            }
            // Resumes from the nearest earlier step whose IsStep is not 1, since executeNextStep
            // saves only on such steps. Example: saved 5, with steps 4 and 5 marked 1 and step 3
            // marked 0, curRecord ends at 3.
            if (itemSpec.IsStep == 1)
            {
                while (newbSteps[--curRecord].IsStep == 1) ;
            }
            // Builds states for Idx curRecord, curRecord+1 and so on until the first missing Idx.
            int index = curRecord;
            itemSpec = newbSteps[index];
            while (true)
            {
                setNewbStates(itemSpec);
                if (!newbSteps.TryGetValue(++index, out itemSpec))
                {
                    break;
                }
            }
        }
		Time.timeScale = 1;
        // isNewB turns on step skipping and server saves in executeNextStep.
        isNewB = true;
    }

    public void init(int level)
    {
		bool executeNewb = (bool)FennoDexApplication.Instance.Constant["execute_newb"];
		if (!executeNewb)
		{
			return ;
		}
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // A record of -level marks this level's sequence as already started. Example: for level 2
        // a record of -2 or lower returns, while -1 or any record of 0 or more continues.
        if (playerProfile.NewbRecord <= -level)
        {
            return;
        }
        // Fresh dictionaries drop any earlier sequence. endRocord is not reset, so it keeps the
        // larger of its old value and this level's highest Idx.
        newbSteps = new Dictionary<int, INewb>();
        newbStates = new Dictionary<int, NewbStep>();
        Dictionary<string, object>.ValueCollection specCol = FennoDexApplication.getAllSpecItem<INewb>();
        // 10000 is the starting value for the minimum search; it stays 10000 when no spec matches
        // the level.
        curRecord = 10000;
        foreach (INewb spec in specCol)
        {
            if (spec.PlotType == 1 && spec.LimitLevel == level)
            {
                if (spec.Idx > endRocord)
                {
                    endRocord = spec.Idx;
                }
                if (spec.Idx < curRecord)
                {
                    curRecord = spec.Idx;
                }
                newbSteps.Add(spec.Idx, spec);
            }
        }
        // With no matching spec nothing is built, yet isNewB is still set and the record is still
        // posted below.
        if (newbSteps.Count > 0)
        {
            int index = curRecord;
            INewb itemSpec = newbSteps[index];
            while (true)
            {
                setNewbStates(itemSpec);
                if (!newbSteps.TryGetValue(++index, out itemSpec))
                {
                    break;
                }
            }
        }
		Time.timeScale = 1;
        isNewB = true;
        HttpRequest req = HttpRequest.createInstance(typeof(MPlayerProfileOperation));
        req.HandleMessage = handleHttpMessage;
        MPlayerProfileOperation param = req.RequestData as MPlayerProfileOperation;
        param.OpType = MPlayerProfileOperationConstants.UPDATE_NEWBRECORD;
        // Posting -level makes the check above skip this level next time.
        param.NewbRecord = -level;
        HttpTransport.Instance.post(req);
    }

    public void init(string[] dialogue, CallBack callBack)
    {
        if (dialogue == null)
        {
            return;
        }
        // A null array returns before touching state, but any other call replaces both
        // dictionaries even if the empty check below then returns.
        newbSteps = new Dictionary<int, INewb>();
        newbStates = new Dictionary<int, NewbStep>();
        foreach (string itemKey in dialogue)
        {
            // The literal string "null" marks an empty entry and is skipped.
            if (!itemKey.Equals("null"))
            {
                INewb spec = FennoDexApplication.getSpecItem<INewb>(itemKey);
                newbSteps.Add(spec.Idx, spec);
            }
        }
        if (newbSteps.Count == 0)
        {
            return;
        }
        // The callback is stored only when at least one spec was found.
        newbStepFinishCallBack = callBack;
        INewb itemSpec = null;
        INewb firstSpec = FennoDexApplication.getSpecItem<INewb>(dialogue[0]);
        // Playback starts at the first entry's Idx, not at the smallest Idx.
        curRecord = firstSpec.Idx;
        int index = curRecord;
        itemSpec = newbSteps[index];
        while (true)
        {
            setNewbStates(itemSpec);
            if (!newbSteps.TryGetValue(++index, out itemSpec))
            {
                break;
            }
        }
        // With isNewB false, executeNextStep neither posts progress nor skips steps whose
        // condition already holds.
        isNewB = false;
    }


    /// <summary>
    /// Idx of the next step to push; executeNextStep increments it after pushing, so while a step
    /// runs it is one past that step.
    /// </summary>
    public int curRecord { get; private set; }

    public bool isRunning
    {
        // True only strictly between 0 and endRocord. Example: with endRocord 20, a curRecord of
        // 20 counts as not running.
        get { return (curRecord > 0) && (curRecord < endRocord); }
    }

    public bool isNewB { set; get; }

    public bool shouldBeRun
    {
        get
        {
            // True once any state is built, until executeNextStep finishes the sequence or reset
            // clears it.
            return !(newbStates.Count == 0);
        }
    }

    private void setNewbStates(INewb curStep)
    {
        NewbStep state = null;
        // Type picks the step class, 1 to 8; any other Type stores a null state under the Idx.
        if (curStep.Type == 1)
        {
            state = new NewbStepTiming(curStep, this);
        }
        else if (curStep.Type == 2)
        {
            state = new NewbStepDialogue(curStep, this);
        }
        else if (curStep.Type == 3)
        {
            state = new NewbStepIkon(curStep, this);
        }
        else if (curStep.Type == 4)
        {
            state = new NewbStepInteraction(curStep, this);
        }
        else if(curStep.Type == 5)
        {
            state = new NewbStepCameraFollow(curStep, this);
        }
        else if (curStep.Type == 6)
        {
            state = new NewbStepCameraMoved(curStep, this);
        }
        else if (curStep.Type == 7)
        {
            state = new NewbInstanceRaAndMonster(curStep, this);
        }
        else if (curStep.Type == 8)
        {
            state = new NewbDestroyRaAndMonster(curStep, this);
        }
        newbStates.Add(curStep.Idx, state);
    }

    public void executeNextStep(bool runEnter)
    {
        INewb curItem = null;
        // Saves curRecord only for steps of LimitLevel 1 or less that are save points (IsStep 0),
        // or once curRecord reaches the step count.
        if (isNewB && newbSteps.TryGetValue(curRecord, out curItem) && curItem.LimitLevel <= 1 && 
            (curItem.IsStep == 0 || curRecord >= newbSteps.Count))
        {
            HttpRequest req = HttpRequest.createInstance(typeof(MPlayerProfileOperation));
            req.HandleMessage = handleHttpMessage;
            MPlayerProfileOperation param = req.RequestData as MPlayerProfileOperation;
            param.OpType = MPlayerProfileOperationConstants.UPDATE_NEWBRECORD;
            param.NewbRecord = curRecord;
            HttpTransport.Instance.post(req);
        }
        NewbStep nextState = null;
        // Pops the running step by name, which NewbStep sets to its Idx.
        if (getCurState() != null)
        {
            popState(getCurState().name);
        }
        if (newbStates.TryGetValue(curRecord, out nextState))
        {
            // A step whose condition already holds is skipped by recursion, one call per skipped
            // step, and each call may post its own save.
            if (isNewB && nextState.isNewbStepFinished())
            {
                curRecord++;
                executeNextStep(runEnter);
            }
            else
            {
                Debug.Log("execute:" + (nextState as NewbStep).NewbSpec.Idx);
                // curRecord moves past the pushed step, so the next call loads the one after it.
                pushState(nextState, runEnter);
                curRecord++;
            }

        }
        else
        {
            // No state for curRecord means the sequence is over. The callback is read and cleared
            // before it runs, so it can start a new sequence through init without losing that
            // sequence's own callback.
            newbSteps.Clear();
            newbStates.Clear();
            CallBack finishCallBack = newbStepFinishCallBack;
            newbStepFinishCallBack = null;
            isNewB = false;
            if (finishCallBack != null)
            {
                finishCallBack();
            }
        }
    }

    private void handleHttpMessage(IRequest req)
    {
        // Updates the stored player data from the profile in the response; every record update
        // posted by this class ends here.
        MPlayerProfileOperation respData = MessageUtil.getResponseData(req) as MPlayerProfileOperation;
        K0Util.instance.updatePlayerData(respData.PlayerProfile);
        K0Util.instance.checkMessageExtension(respData);
    }

    public void run()
    {
        NewbStep state = getCurState() as NewbStep;
        if (state != null)
        {
            // The newbMask is shown only while a NewbStep is on top and hidden otherwise.
            UIManager.newbMask.gameObject.SetActive(true);
            state.run();
        }
        else
        {
            UIManager.newbMask.gameObject.SetActive(false);
        }
    }

    public void processEvent(NewbEvent e)
    {
        NewbStep state = getCurState() as NewbStep;
        if (state != null)
        {
            state.processEvent(e);
        }
    }

    /// <summary>
    /// Pops all states, removes the UIxinshouyindao object under maskRoot if present, and empties
    /// every collection and counter; isNewB is left unchanged.
    /// </summary>
    public void reset()
    {
        clearState();
        Transform prefab = UIManager.maskRoot.transform.FindChild("UIxinshouyindao");
        if (prefab != null)
        {
            UnityEngine.Object.Destroy(prefab.gameObject);
        }
        UIManager.newbMask.gameObject.SetActive(false);
		Time.timeScale = 1;
        newbSteps.Clear();
        newbStates.Clear();
        newbStepFinishCallBack = null;
        endRocord = 0;
        curRecord = 0;
    }

    /// <summary>
    /// Carries an event type and free-form arguments to the current step.
    /// </summary>
    public class NewbEvent
    {
        public NewbEventType type;
        public List<object> param = new List<object>();
    }

    /// <summary>
    /// Steps compare their TriggerType with these numbers, so the values are part of the spec data.
    /// </summary>
    public enum NewbEventType
    {
        NET_BUBBLE_GROUND = 1,
        NET_OPEN_UI = 2,
        NET_CLOSE_UI = 3,
        NET_HERO_VISIT = 4,
        NET_FSMBEGIN_OVER = 5,

        /// <summary>
        /// Outside the 1 to 5 range; NewbInstanceRaAndMonster moves on for it unless it is also
        /// that step's TriggerType.
        /// </summary>
        NET_CLICK_UI = 100
    }
}
