/*
 * Fades every tk2dSprite under target back and forth between the colors from and to once play is
 * called, with each leg taking 1/freq seconds. Start gathers the sprites once, and play, Update
 * and stop then work on that set. Update alternates two legs that share one timer, reset at each
 * leg's end. When time is -1 the fade loops until stop. When time is set, the first leg runs until
 * timer passes time, then the sprites are turned opaque white and the fade ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

public class FlashController : MonoBehaviour
{
    public GameObject target;
    public Color from = new Color(1, 1, 1, 1);
    public Color to = new Color(1, 1, 1, 0);
    public float freq;
    public int group=1;
    public float time = -1;
    private bool playing;
    private float timer;
    private bool forward;
    private tk2dSprite[] content;
    /// <summary>
    /// Sprites are gathered only here, so sprites added under target later are not faded.
    /// </summary>
    public void Start()
    {
        content = target.GetComponentsInChildren<tk2dSprite>();
    }

    /// <summary>
    /// A call while already playing is ignored, so it does not restart the fade. Otherwise it
    /// starts at timer 0 on the from-to leg.
    /// </summary>
    public void play()
    {
        if (playing)
        {
            return;
        }
        timer = 0;
        playing = true;
        forward = false;
    }
    /// <summary>
    /// Every sprite is set to opaque white, not to from, and nothing happens when the fade is not
    /// playing.
    /// </summary>
    public void stop()
    {
        if (!playing)
        {
            return;
        }
        foreach (tk2dSprite t in content)
        {
            t.color = new Color(1, 1, 1, 1);
        }
        playing = false;
    }
    void Update()
    {
        if (playing)
        {
            timer += Time.deltaTime;
            if (!forward)
            {
                // Fraction of one leg elapsed: freq 2 gives a 0.5 s leg, and timer 0.25 gives
                // factor 0.5, so with the default colors the alpha is 0.5.
                float factor = timer / (1.0f / freq);
                foreach (tk2dSprite t in content)
                {
                    t.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor, from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
                }
                // With time set, this leg never hands over to the reverse leg; it keeps running
                // until timer passes time.
                if (time==-1)
                {
                    if (timer >= 1.0f / freq)
                    {
                        timer = 0;
                        forward = true;
                    }
                }else if (timer >time){
                    foreach (tk2dSprite t in content)
                    {
                        t.color = new Color(1, 1, 1, 1);                       
                    }
                    playing = false;
                }
            }
            else
            {
                // Reverse leg: factor 0 gives to and factor 1 gives from.
                float factor = timer / (1.0f / freq);
                foreach (tk2dSprite t in content)
                {
                    t.color = new Color(to.r + (from.r - to.r) * factor, to.g + (from.g - to.g) * factor, to.b + (from.b - to.b) * factor, to.a + (from.a - to.a) * factor);
                }
                // Going back to the first leg makes the default colors pulse alpha 1, 0, 1 every
                // 2/freq seconds.
                if (timer >= 1.0f / freq)
                {
                    timer = 0;
                    forward = false;
                }
            }

        }
    }
}
