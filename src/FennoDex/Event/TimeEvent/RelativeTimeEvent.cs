/*
 * Holds a duration stored as a DateTime and reports the fixed name "RelativeTimeEvent".
 */
using System;
namespace FennoDex.Event.TimeEvent{
	/*
	 * 相对时间
	 */
	public class RelativeTimeEvent{
		//时间长度
		private DateTime _duration;
		public DateTime Duration{
			get{
				return _duration;
			}
			set{
				_duration = value;
			}
		}
		
		public string getName(){
			return "RelativeTimeEvent";
		}
	}
}
