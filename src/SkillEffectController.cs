/*
 * Runs a pooled skill effect made of particle systems, sprite animators, Animators and trails on
 * unscaled time, so it keeps playing when Time.timeScale changes. It can fly in a straight line to
 * a point or home in on an object, and calls handleMotionFinished on arrival. Once lifeTime passes
 * it calls handleEffectFinished and hands itself back to cacheCtrl or CacheManager, or destroys
 * itself. reset prepares a reused instance, and an init method then starts the motion.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoDex.Cache;
using FennoDex.Controller;
using FennoDex.Util;
public class SkillEffectController : FrameController
{
    public List<ParticleSystem> psList;
    public List<tk2dSpriteAnimator> tkList;
    /// <summary>
    /// Filled in Start; null until then, which reset and the init methods check for.
    /// </summary>
    private TrailRenderer[] trailList;
    public float moveSpeed = 500f;
    /// <summary>
    /// Seconds before the effect removes itself; zero or less means it never expires on its own.
    /// </summary>
    public float lifeTime;
    private GameObject endObj;
    private Vector3 endPos;
    private Vector3 startPos; //当前
    private Vector3 direction;
    private Transform myTrans;
    /// <summary>
    /// True between an init call and arrival; Update moves the effect only while set.
    /// </summary>
    private bool fired;
    private Animator[] animators;
    public RoleAvatorController cacheCtrl
    {
        get;
        set;
    }
    /// <summary>
    /// Brings a cached instance back to its starting state: timer cleared, unpaused, motion
    /// stopped, placed at its parent's origin, sprite animators rewound, particles stopped and
    /// trails hidden until the next init.
    /// </summary>
    public override void reset() //用于缓存的reset
    {
        lifeTimer = 0;
        resume();
        fired = false;
        if (myTrans == null)
        {
            myTrans = transform;
        }
        myTrans.localPosition = Vector3.zero;
        myTrans.localRotation = LuaUtil.createQuaternion(0, 0, 0);
        foreach (tk2dSpriteAnimator tkAnimator in tkList)
        {
            tkAnimator.StopAndResetFrame();
        }
        foreach (ParticleSystem particle in psList)
        {
            particle.Stop(false);
        }
        if (trailList != null)
        {
            foreach (TrailRenderer particle in trailList)
            {
                particle.enabled = false;
            }
        }
    }

    public void setLifeTime(float time)
    {
        lifeTime = time;
    }

    /// <summary>
    /// Switches Animators from unscaled to normal, time-scaled updating and pauses sprite
    /// animators; while _pause is set Update also stops simulating particles and moving.
    /// </summary>
    public void pause()
    {
        if (!_pause)
        {
            if (animators != null)
            {
                foreach (Animator animator in animators)
                {
                    animator.updateMode = AnimatorUpdateMode.Normal;
                }
            }
            if (tkList != null)
            {
                foreach (tk2dSpriteAnimator tkAnimator in tkList)
                {
                    tkAnimator.Pause();
                }
            }
            _pause = true;
        }
    }

    public void resume()
    {
        if (_pause) //从缓存中取出后
        {
            if (animators != null)
            {
                foreach (Animator animator in animators)
                {
                    animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                }
            }
            if (tkList != null)
            {
                foreach (tk2dSpriteAnimator tkAnimator in tkList)
                {
                    tkAnimator.Resume();
                }
            }
            _pause = false;
        }
    }

    /// <summary>
    /// Starts only particle systems that are stopped, and restarts every sprite animator from frame
    /// 0.
    /// </summary>
    public void play(bool flip)
    {
        foreach (ParticleSystem particle in psList)
        {
           if (particle.isStopped)
            {
                particle.Play(false);
            }
        }
        foreach (tk2dSpriteAnimator tkAnimator in tkList)
        {
                tkAnimator.PlayFrom(0f);
        }
    }

    /// <summary>
    /// Seconds since the last reset, counted in unscaled time.
    /// </summary>
    private float lifeTimer;
    /// <summary>
    /// The target is converted into the parent's space and the direction flattened to x and y, so
    /// the steps in Update leave z unchanged.
    /// </summary>
    public void initLinear(Vector3 endPos)
    {
        isFollowObj = false;
        this.endPos = transform.parent.InverseTransformPoint(endPos);
        startPos = transform.localPosition;
        direction = this.endPos - startPos;
        direction.z = 0;
        direction.Normalize();
        myTrans = transform;
        myTrans.localPosition = new Vector3(startPos.x, startPos.y, endPos.z);
        // Steps in Update are added to prePos, the position this script last set.
        prePos = myTrans.localPosition;
        fired = true;
        if (trailList != null)
        {
            foreach (TrailRenderer particle in trailList)
            {
                particle.enabled = true;
            }
        }
    }
    private bool isFollowObj;
    /// <summary>
    /// Like initLinear, but the target is read again each frame in Update, so a moving target is
    /// followed.
    /// </summary>
    public void initLinearWithObject(GameObject endObj)
    {
        isFollowObj = true;
        myTrans = transform;
        this.endObj = endObj;
        Vector3 endVector = myTrans.parent.InverseTransformPoint(this.endObj.transform.position);
        startPos = base.transform.localPosition;
        direction = endVector - startPos;
        direction.z = 0;
        direction.Normalize();
        myTrans.localPosition = new Vector3(startPos.x, startPos.y, endVector.z);
        prePos = myTrans.localPosition;
        fired = true;
        if (trailList != null)
        {
            foreach (TrailRenderer particle in trailList)
            {
                particle.enabled = true;
            }
        }
    }

    protected void Update()
    {
        // The lifetime check comes first; once it fires, the instance is handed off and nothing
        // else runs this frame.
        lifeTimer += Time.unscaledDeltaTime;
        if (lifeTime > 0 && lifeTimer >= lifeTime)
        {
            handleEffectFinished();
            // Handoff order: the owning cacheCtrl first, then the global cache under the object's
            // name, otherwise destroy.
            if (cacheCtrl != null)
            {
                cacheCtrl.removeEffect(gameObject.name, gameObject);
            }
            else if (CacheManager.isCacheObject(gameObject))
            {
                CacheManager.unloadGameObject("Global", gameObject.name, gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
            return;
        }
        if (!_pause)
        {
            foreach (ParticleSystem particle in psList)
            {
                // Particles are stepped by hand with unscaled time, so they freeze while paused.
                particle.Simulate(Time.unscaledDeltaTime, false, false);
            }
        }
        if (!fired)
        {
            return;
        }
        if (!_pause)
        {
            if (isFollowObj)
            {
                // A destroyed target compares equal to null, which ends the motion at once.
                if (endObj != null)
                {
                    Vector3 endVector = myTrans.parent.InverseTransformPoint(endObj.transform.position);
                    startPos = myTrans.localPosition;
                    direction = endVector - startPos;
                    direction.z = 0;
                    direction.Normalize();
                    Vector3 dircop = direction;
                    myTrans.localPosition = prePos + new Vector3(direction.x * moveSpeed * Time.unscaledDeltaTime, direction.y * moveSpeed * Time.unscaledDeltaTime, 0);
                    Vector3 newPosition = myTrans.localPosition;
                    myTrans.localPosition = new Vector3(newPosition.x, newPosition.y, endVector.z);
                    prePos = myTrans.localPosition;
                    Vector3 remainDirection = endVector - newPosition;
                    // Arrival is when the step passes the target: target x 100, position 95 and a
                    // 10-unit step give 105 and a remaining -5 against direction +1, so motion
                    // ends with the effect 5 past the target.
                    if (Vector3.Dot(dircop, remainDirection) <= 0)
                    {
                        handleMotionFinished();
                        fired = false;
                    }
                }
                else
                {
                    handleMotionFinished();
                    fired = false;
                }
            }
            else
            {
                // Arrival is detected when the remaining vectors before and after the step point
                // opposite ways; the effect is not snapped onto endPos.
                Vector3 preDirection = endPos - myTrans.localPosition;
                myTrans.localPosition = prePos + new Vector3(direction.x * moveSpeed * Time.unscaledDeltaTime, direction.y * moveSpeed * Time.unscaledDeltaTime, 0);
                prePos = myTrans.localPosition;
                Vector3 curDirection = endPos - myTrans.localPosition;
                if (Vector3.Dot(preDirection, curDirection) <= 0)
                {
                    handleMotionFinished();
                    fired = false;
                }
            }
        }

    }

    public virtual void handleMotionFinished()
    {
    }

    protected virtual void handleEffectFinished()
    {
    }

    private bool _pause;
    private Vector3 prePos;
	// Use this for initialization
	void Start ()
    {
	    animators = gameObject.GetComponentsInChildren<Animator>();
        trailList = gameObject.GetComponentsInChildren<TrailRenderer>();
        
        // If pause ran before Start, Animators start in time-scaled mode to match.
        if (!_pause)
        {
            foreach (Animator animator in animators)
            {
                animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            }
        }
        else
        {
            foreach (Animator animator in animators)
            {
                animator.updateMode = AnimatorUpdateMode.Normal;
            }
        }
	}
}
