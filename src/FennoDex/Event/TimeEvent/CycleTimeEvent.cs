/*
 * Holds a cycle period stored as a DateTime and reports the fixed name "CycleTimeEvent".
 */
using System;
namespace FennoDex.Event.TimeEvent{
	public class CycleTimeEvent{
		//循环周期
		private DateTime _period;
		public DateTime Period{
			get{
				return _period;
			}
			set{
				_period = value;
			}
		}
		public string getName(){
			return "CycleTimeEvent";
		}
	}
}
