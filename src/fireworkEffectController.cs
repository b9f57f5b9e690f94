/*
 * Returns a timed effect to the Global cache under its object name once it has lived longer than
 * lifeTime seconds. Time is counted unscaled, so slowing or pausing time does not delay it, and
 * the timer resets so a reused object starts a fresh lifetime.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Cache;

public class fireworkEffectController : FrameController
{
    public RoleAvatorController cacheCtrl
    {
        set;
        get;
    }

    float lifeTimer;
    float lifeTime;
    public void setLifeTime(float time)
    {
        lifeTime = time;
    }

    protected void Update()
    {
        lifeTimer += Time.unscaledDeltaTime;
        if (lifeTimer > lifeTime)
        {
            CacheManager.unloadGameObject("Global", gameObject.name, gameObject);
            lifeTimer = 0;
        }

    }
}
