/*
 * Tells whether an action runs a single time or repeatedly.
 */
namespace FennoDex.Action
{
    public enum ActionType
    {
        AT_ONCE = 1, //只执行一次
        AT_REPEAT = 2//重复执行
    }
}
