/*
 * Holds a first-in, first-out queue of events, each paired with the ActionProcessor found on a
 * target GameObject. The lazily created singleton also spawns an "_EventManager" GameObject
 * carrying EventManagerImpl, which drains the queue in its Update. Queued events therefore run on
 * a later frame, while pushEventAndExcute runs one at once.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoDex.Event;
using FennoDex.Action;
using FennoDex.Application;
namespace FennoDex.Event{
	/**
	 * 事件管理器，整个游戏所有的事件在这里管理
	 * 由于游戏引擎不支持多线程，所以为了支持网络通信等异步过程，自己来管理事件和处理事件的时间。
	 * 为了避免分立的函数入口，避免游戏开发混乱,事件处理过程中的消息响应函数入口也通过事件来实现
	 */
	public class EventManager
	{
		
		//事件列表
		public class EventItem{
			public ActionProcessor processor;
			public IEvent eve;
		}
		
		public LinkedList<EventItem> eventList;
		
		//engine interface
		private EventManagerImpl impl;
		
		private static EventManager _instance = null;
		
		public static EventManager Instance{
			get{
				if(_instance == null){
					_instance = new EventManager();
					_instance.init();
					FennoDexApplication.Instance.Singletons.Add("EventManager",_instance);
				}
				return _instance;
			}
		}
		
		//the init method
		protected void init(){
			eventList = new LinkedList<EventItem>();
			if(impl == null){
				GameObject go = new GameObject("_EventManager");
				impl = go.AddComponent<EventManagerImpl>();
			}
		}
		//清空
		public void clear(){
			eventList.Clear();
		}
		//push event
		public void pushEvent(IEvent eve,GameObject processor){
			EventItem item = new EventItem();
			// The processor is looked up at push time; a GameObject without one stores null, and
			// that only fails when the item is executed.
			item.processor = processor.GetComponent<ActionProcessor>();
			item.eve = eve;
			eventList.AddLast(item);
		}
		public void pushEventAndExcute(IEvent eve, GameObject processor)
		{
			ActionProcessor actor = processor.GetComponent<ActionProcessor>();
			actor.executeEvent(eve);
		}
		//pop event
		public EventItem popEvent(){
			if(eventList.Count != 0){
				EventItem item = eventList.First.Value;
				eventList.RemoveFirst();
				return item;
			}
			return null;
		}
	}
}
