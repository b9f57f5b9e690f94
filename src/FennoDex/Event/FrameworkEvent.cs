/*
 * Named event implementing IEvent, with a string-keyed parameter dictionary created on first
 * access, so Param never returns null.
 */
using System;
using System.Collections.Generic;
using FennoDex.Event;
namespace FennoDex.Event{
	/**
	 * base event type
	 */
	public class FrameworkEvent : IEvent{
		
		private Dictionary<string,System.Object> _param;
		
		//the event name
		public virtual string Name {
			get;
			set;
		}
		
		public FrameworkEvent(string name){
			Name = name;
		}
		
		public Dictionary<string,System.Object> Param {
			get {
				if(_param == null){
					_param = new Dictionary<string,System.Object>();
				}
				return _param;
			}
		}
	}
}
