/*
 * Gives the object's tk2dSprite a squash-and-stretch bounce: start begins it, and Update plays
 * four phases of duration/4 (0.15 s) each. The scale goes from 1 to (1.1, 0.9), back to 1, to
 * (0.9, 1.1), and back to 1, then the bounce stops. The sprite is looked up each frame, so the
 * object must keep a tk2dSprite while the bounce runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

public class PingPongScaleController : MonoBehaviour
{
    private float scaleFactor=0.1f;
    private float duration=0.6f;
    private int phrase = 1;
    private float timer;
    private bool running;
    /// <summary>
    /// Calling start while running does nothing. phrase goes back to 1 when the animation finishes,
    /// so a later call plays it from the start.
    /// </summary>
    public void start()
    {
        if(running){
            return;
        }
        running=true;
    }
    void Update()
    {
        if(running){
            if(phrase==1){
                timer+=Time.deltaTime;
                // Fraction of the phase: timer 0.075 gives factor 0.5, so the scale is (1.05,
                // 0.95). The frame that passes 0.15 uses a factor slightly past 1 before the next
                // phase starts from 0.
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1+scaleFactor*factor,1-scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=2;
                    timer=0;
                }
            }else if(phrase==2){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1+scaleFactor-scaleFactor*factor,1-scaleFactor+scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=3;
                    timer=0;
                }
            }else if(phrase==3){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1-scaleFactor*factor,1+scaleFactor*factor,1);
                if(timer>=duration/4){
                    phrase=4;
                    timer=0;
                }
            }else if(phrase==4){
                timer+=Time.deltaTime;
                float factor=timer/(duration/4);
                base.gameObject.GetComponent<tk2dSprite>().scale=new Vector3(1-scaleFactor+scaleFactor*factor,1+scaleFactor-scaleFactor*factor,1);
                if(timer>=duration/4){
                    // Setting the scale to exactly one removes any overshoot from the last frame.
                    // phrase and timer are reset so the next start plays from phase 1.
                    base.gameObject.GetComponent<tk2dSprite>().scale=Vector3.one;
                    running=false;
                    phrase=1;
                    timer=0;
                }
            }
        }
    }
}
