/*
 * Plays its sprite animation on start, destroys its parent object on any animation event, and
 * shows an effect camera's render texture through its material.
 */
using UnityEngine;

public class SkillBoardController : MonoBehaviour {

    private EffectCameraController _effectCamera;
    public EffectCameraController EffectCamera
    {
        set
        {
            // Only the first assignment is kept; later ones, even of other cameras, are ignored.
            if (_effectCamera == null)
            {
                _effectCamera = value;
                mat.SetTexture("_MainTex", _effectCamera.renderTex);
            }
        }
        get
        {
            return _effectCamera;
        }
    }

    public tk2dSpriteAnimator animator;
    public Material mat;

    void Start()
    {
        if (animator != null)
        {
            animator.Play();
        }
    }

    public void handleAnimationEvent(string eve)
    {
        Destroy(transform.parent.gameObject);
    }
}
