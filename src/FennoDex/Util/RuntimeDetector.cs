/*
 * Measures elapsed local time with one static timer shared by every caller.
 */
using FennoDex.Application;

namespace FennoDex.Util
{
	public class RuntimeDetector
	{
		public RuntimeDetector ()
		{
		}
		
		private static long timer = 0;
		
		public static void beginTiming(){
			timer = FennoDexApplication.Instance.getLocalTime ();
		}
		
		/// <summary>
		/// The result is the difference divided by 1000: 2500 gives 2.5. The timer is then
		/// restarted, so successive calls measure consecutive laps.
		/// </summary>
		public static float endTiming(){
			float result = (FennoDexApplication.Instance.getLocalTime() - timer)/1000.0f;
			timer = FennoDexApplication.Instance.getLocalTime ();
			return result;
		}
	}
}
