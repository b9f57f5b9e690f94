/*
 * Five public static int codes, 1 through 5; not const, so they can be reassigned.
 */
using Thrift.Protocol;

namespace com.message.thrift.city
{
	public static class MShopOperationConstants
	{
		public static int SUMMON_EQUIP = 1;
		public static int BUY_EQUIP = 2;
		public static int FRIEND_EQUIP = 3;
		public static int REFRESH_EQUIP = 4;
		public static int RANDOM_AWARD = 5;
	}
}
