using UnityEngine;
using FennoDex.Event;
using FennoDex.Action;

namespace FennoDex.Event{
	/**
	 * unity event manager impl
	 */
	public class EventManagerImpl : MonoBehaviour{
		//the event hander
		void Update () {
			//execute events
			EventManager.EventItem item = EventManager.Instance.popEvent();
			// Drains the whole queue. Events pushed during dispatch also run in this same frame.
			while(item != null){
				item.processor.executeEvent(item.eve);
				item = EventManager.Instance.popEvent();
			}
		}
	}
}
