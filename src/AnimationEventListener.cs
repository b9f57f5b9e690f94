using UnityEngine;

/// <summary>
/// Sits on an animated object and hands its animation events to callback.
/// </summary>
public class AnimationEventListener : MonoBehaviour
{
    public delegate void CALLBACK(string eve);

    public CALLBACK callback;

    /// <summary>
    /// Called by the animation clips' events.
    /// </summary>
    public void handleAnimationEvent(string eve)
    {
        if (callback != null)
        {
            callback(eve);
        }
    }
}
