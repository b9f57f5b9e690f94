/*
 * Rewinds its sprite animation and deactivates the object once the animation stops playing.
 */
using UnityEngine;

public class SkillSplashController : MonoBehaviour {

    void Update()
    {
        if (anim != null)
        {
            if (!anim.isPlaying)
            {
                anim.ResetToBeginning();
                gameObject.SetActive(false);
            }
        }
    }

    public UISpriteAnimation anim;
}
