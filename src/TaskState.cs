/// <summary>
/// DTask.State: 3 is a finished task whose award can be collected, 4 one whose award was collected.
/// </summary>
public enum TaskState
{
    COMPELETED = 3,
    AWARDED = 4
}
