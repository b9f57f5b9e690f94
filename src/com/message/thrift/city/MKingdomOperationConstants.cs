/*
 * Named integer codes for kingdom operations, ranging from 1 to 16 with no gaps. They are public
 * static ints, not const, so they are read at run time and could be reassigned.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
	public static class MKingdomOperationConstants {
		public static int CHANGE_EQUIP = 1;
		public static int ADD_SKILL = 2;
		public static int CHANGE_SKILL = 3;
		public static int TAX_TAKE = 4;
		public static int CHALLENGE_SUCCESS = 5;
		public static int CHALLENGE_LOSE = 6;
		public static int BUY_CHALLENGE_NUM = 7;
		public static int REFRUSH_ENEMY_KING = 8;
		public static int SORT = 9;
		public static int ENTER_BATTLE = 10;
		public static int RUN = 11;
		public static int COMPETITION_MATCHING = 12;
		public static int COMPETITION_SUCCESS = 13;
		public static int COMPETITION_LOSE = 14;
		public static int COMPETITION_REMATCHING = 15;
		public static int UNLOAD_EQUIP = 16;
	}
}
