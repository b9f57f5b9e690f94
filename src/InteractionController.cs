/*
 * Forwards a UI click to the tutorial state machine as a NET_CLICK_UI event that carries this
 * object, but only while the machine has a current state.
 */
using FennoDex.Controller;


public class InteractionController : NormalController {

	public void OnClick() {
        if (NewbFSM.instance.getCurState() != null) {
            NewbFSM.NewbEvent eve = new NewbFSM.NewbEvent();
            eve.type = NewbFSM.NewbEventType.NET_CLICK_UI;
            eve.param.Add(gameObject);
            NewbFSM.instance.processEvent(eve);
        }
	}
}
