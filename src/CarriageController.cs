/*
 * Plays one animation state on the Animator of avatorObj at the speed given by rate, fetching that
 * Animator in Start when none was assigned.
 */
using UnityEngine;
using System;
using FennoDex.Controller;


public class CarriageController : NormalController
{
    public GameObject avatorObj;
    public Animator animator
    {
        get;
        set;
    }

    public string baseAnimation
    {
        set;
        get;
    }

    public float rate
    {
        set;
        get;
    }

    void Start()
    {
        if (animator == null)
        {
            animator = avatorObj.GetComponent<Animator>();
        }
    }

    public void playAnimation()
    {
        // A name beginning with "null" means no animation, and the Animator is left untouched.
        if (!baseAnimation.StartsWith("null"))
        {
            animator.enabled = true;
            animator.speed = rate;
            animator.Play(baseAnimation);
        }
    }

}
