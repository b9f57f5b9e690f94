namespace FennoDex.Event{
	/**
	 * framework event types
	 */
	public class FrameworkEventType{
		//common error
		public static string COMMON_ERROR = "Framework.CommonError";
		//tcp connection
		public static string TCP_CONNECTION = "Framework.TcpConnection";
	}
}
