/*
 * Defines eleven named int codes, 1 through 11, as public static fields rather than const, so any
 * code can reassign them at run time.
 */
namespace com.message.thrift.city
{
  public static class MDungeonOperationConstants
  {
    public static int OPEN_NEW_DUMGEON = 1;
    public static int GET_DUMGEON_INFO = 2;
    public static int FILL_DUNGEON = 3;
    public static int START_FIGHT = 4;
    public static int FIGHT_TO_NORMAL = 5;
    public static int COLLECT_REWARD = 6;
    public static int FCOLLECT_REWARD = 7;
    public static int CHANGE_TO_NORMAL = 8;
    public static int LEAVE_DUNGEON_TEAM = 9;
    public static int SHUN_SHA = 10;
    public static int SKILL_SHORTEN_TIME = 11;
  }
}
