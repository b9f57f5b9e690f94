namespace FennoDex.Delegate
{
    /// <summary>
    /// Marks the components that handle NGUI's UI events.
    /// </summary>
    public interface IUIDelegate
    {
    }
}
