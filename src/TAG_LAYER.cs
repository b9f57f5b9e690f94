/// <summary>
/// UI is the number of panels a detail popup closes (the sibling detail panels call popUI(1, true)).
/// </summary>
public enum TAG_LAYER
{
    UI = 1
}
