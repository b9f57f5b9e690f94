/// <summary>
/// ITask.Type: 3 is the daily task (UITaskController); 4 and 5 are the activity tasks (UIActivityController).
/// </summary>
public enum TaskType
{
    TT_DAILY = 3,
    GUIDE = 4,
    GUIDE_MENU = 5
}
