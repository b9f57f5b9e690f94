/*
 * Names the arena operation kinds as integer codes 1 through 7, each held in a public static
 * field.
 */
namespace com.message.thrift.city {

  /// <summary>
  /// 竞技场操作类型
  /// </summary>
  public static class MArenaOperationConstants {
    public static int RANDOM_ENEMY = 1;
    public static int SUCCESS = 2;
    public static int LOSE = 3;
    public static int REFRESH_ENEMY = 4;
    public static int BUY_NUMBER = 5;
    public static int SAVE_BATTLEARRAY = 6;
    public static int FIGHT = 7;
  }

}
