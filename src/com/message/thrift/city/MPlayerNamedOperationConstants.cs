/*
 * Holds two static integer codes: RANDOM_NAME as 1 and SAVE_PLAYER_NAME as 2.
 */
namespace com.message.thrift.city
{
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	public static class MPlayerNamedOperationConstants {
		public static int RANDOM_NAME = 1;
		public static int SAVE_PLAYER_NAME = 2;
	}
}
