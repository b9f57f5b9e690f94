/*
 * Holds a target DateTime and reports the fixed name "AbsoluteTimeEvent"; it does not implement
 * IEvent.
 */
using System;
namespace FennoDex.Event.TimeEvent{
	/*
	 *绝对时间事件 
	 */
	public class AbsoluteTimeEvent{
		private DateTime _targetTime;
		//时间对象
		public DateTime TargetTime{
			get{
				return _targetTime;
			}
			set{
				_targetTime = value;
			}
		}
		//事件名称
		public string getName(){
			return "AbsoluteTimeEvent";
		}
	}
}
