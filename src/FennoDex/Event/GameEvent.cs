/*
 * Same shape as FrameworkEvent: a settable name plus a parameter dictionary created lazily on the
 * first read of Param.
 */
using System;
using System.Collections.Generic;
using FennoDex.Event;
namespace FennoDex.Event{
	public class GameEvent : IEvent{
		private Dictionary<string,System.Object> _param;
		public GameEvent(string name){
			Name = name;
		}
		public virtual string Name {
			get;
			set;
		}
		public Dictionary<string,System.Object> Param{
			get{
				if(_param == null){
					_param = new Dictionary<string,System.Object>();
				}
				return _param;
			}
		}
	}
	
}
