/*
 * A tutorial step that destroys a named child object under a scene path and then advances the
 * tutorial. The destroy happens either as soon as the step runs or when an event of its trigger
 * type arrives. An input mask blocks interaction while the step is active.
 */
using com.model.bean.game.spec;
using FennoDex.UI;
using UnityEngine;

public class NewbDestroyRaAndMonster : NewbStep {

    private string instancePath;
    private string instancePrefab;
    private string instanceType;

    private GameObject prefabObj = null;


    public NewbDestroyRaAndMonster(INewb s, NewbFSM fsm) : base(s, fsm) {
        // Param must hold at least three entries, in the order type, scene path, child name.
        this.instanceType = s.Param[0];
        this.instancePath = s.Param[1];
        this.instancePrefab = s.Param[2];

    }

    public override void onEnter() {
        base.onEnter();
        UIManager.interactionMask.show();
    }

    public override void onExit() {
        base.onExit();
        UIManager.interactionMask.hide();
    }


    public override void run() {
        base.run();
        if (!this.canBeRun) {
            return;
        }
        if (triggerType == 0) {
            processImpl();
        }

        // prefabObj stays null until something is destroyed; for trigger type 0 the step advances
        // once prefabObj is null, for other types only after the triggered destroy has taken effect.
        if (prefabObj == null && (triggerType == 0 || !ReferenceEquals(prefabObj, null))) {
            fsm.executeNextStep(true);
        }
    }

    public override void processEvent(NewbFSM.NewbEvent eve) {
        base.processEvent(eve);
        // An event of the step's trigger type performs the destroy, and any other click advances
        // the tutorial directly.
        if (triggerType != 0 && triggerType == (int)eve.type) {
            processImpl();
        }
        else if (eve.type == NewbFSM.NewbEventType.NET_CLICK_UI) {
            this.fsm.executeNextStep(true);
        }
    }

    private void processImpl() {
        if (prefabObj == null) {
            // The object at instancePath must exist. The child is looked up by name and destroyed
            // if found, and a missing child leaves prefabObj unset.
            Transform trans = GameObject.Find(this.instancePath).transform.FindChild(this.instancePrefab);
            if (trans != null) {
                this.prefabObj = trans.gameObject;
                GameObject.Destroy(prefabObj);
            }
        }
    }
}
