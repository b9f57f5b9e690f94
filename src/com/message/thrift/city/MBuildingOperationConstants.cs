/*
 * Defines five static integer codes numbered 1 to 5, each labelled by the comment above it.
 */
namespace com.message.thrift.city {
  public static class MBuildingOperationConstants {
    //建造建筑物
    public static int CREATE = 1;
    //升级建筑物
    public static int UPGRADE = 2;
    //重建建筑物
    public static int REBUILD = 3;
    //查看状态
    public static int GETSTATE = 4;
    //更新建筑物
    public static int UPDATEINFO = 5;
  }
}
