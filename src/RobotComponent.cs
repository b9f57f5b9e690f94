/// <summary>
/// Robot component.
/// </summary>
public class RobotComponent
{
		public bool finished{get;set;}

		protected Robot myRobot;

		public virtual void init(Robot robot)
		{
				myRobot = robot;
		}
		public void reset()
		{
				isSendMsg = false;
				finished = false;
		}
		private bool isSendMsg = false;
		/// <summary>
		/// isSendMsg stays true after sendMessage, so nothing is sent again until reset clears it.
		/// </summary>
		public void run()
		{
				if(!isSendMsg)
				{
						isSendMsg = true;
						sendMessage();
				}
		}
		public virtual void sendMessage()
		{
				
		}
}
