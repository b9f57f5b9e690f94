/*
 * Shows a title as a row of sprite letters and floats it up while it fades. Each letter is a
 * sprite from template's collection, named Prefix plus the character. Setting Title builds the
 * letters, so Prefix must be set first. Each frame the object rises at speed units per second and
 * fades over time seconds. It then hands itself to CacheManager.unloadGameObject under the Global
 * bundle and its own name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

public class EffectTitleController : FrameController
{
    public tk2dSprite template;

    /// <summary>
    /// Starts empty, so setting a non-empty title the first time always builds letters.
    /// </summary>
    private string title = string.Empty;
    private Transform myTrans;
    private float timer;
    private tk2dSprite[] childArray;
    public float speed = 180;
    public float time = 1;
    public float indent = 0.8f;
    public bool change = false;
    public string Title
    {
        get
        {
            return title;
        }
        set
        {
            // The setter can run before Start, so the transform is fetched here too.
            if (myTrans == null)
            {
                myTrans = this.transform;
            }
            myTrans.rotation = Quaternion.identity;
            string title = value;
            // Setting the same text keeps the existing letters and position.
            if (!this.title.Equals(title))
            {
                if (childArray != null)
                {
                    foreach (tk2dSprite t in childArray)
                    {
                        Destroy(t.gameObject);
                    }
                }
                this.title = title;
                
                char[] words = this.title.ToCharArray();
                childArray = new tk2dSprite[words.Length];
                GameObject preObj = null;
                float offset = 0;
                for (int i = 0; i < words.Length; i++)
                {
                    GameObject childObj = new GameObject(i.ToString());
                    childObj.layer = gameObject.layer;
                    childArray[i] = childObj.AddComponent<tk2dSprite>();
                    childArray[i].SetSprite(template.Collection, (Prefix + words[i].ToString()));
                    childObj.transform.parent = myTrans;
                    if (preObj == null)
                    {
                        childObj.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        // Each letter starts one step right of the previous one: the previous
                        // sprite's width times indent. offset sums these steps. With three letters
                        // 10 wide and indent 0.8, they sit at 0, 8 and 16, and offset is 16.
                        float  wordWidth = preObj.GetComponent<tk2dSprite>().GetBounds().size.x * this.indent;
                        childObj.transform.localPosition = new Vector3(preObj.transform.localPosition.x + wordWidth, 0, 0);
                        offset += wordWidth;
                    }
                    childObj.transform.localRotation = Quaternion.identity;
                    childObj.transform.localScale = Vector3.one;
                    preObj = childObj;
                }
                // Shifting left by half of offset centres the row. In the example the letters end
                // up at -8, 0 and 8 relative to the parent.
                myTrans.localPosition = new Vector3(-1 * offset * 0.5f, 0, myTrans.localPosition.z);
            }
        }
    }

    public string Prefix
    {
        get;
        set;
    }

    public void flip()
    {
        // Turning 180 degrees about Y mirrors the row, and negating x keeps it centred on the
        // other side.
        myTrans.localRotation = LuaUtil.createQuaternion(0, 180, 0);
        myTrans.localPosition = new Vector3(-1 * myTrans.localPosition.x, myTrans.localPosition.y, myTrans.localPosition.z);
    }
    public override void reset()
    {
        timer = 0;
        myTrans.localPosition = Vector3.zero;
       
    }
    void Start()
    {
        myTrans = this.transform;
    }

    void Update()
    {
        // Unscaled time keeps the title moving and fading even when Time.timeScale is 0.
        float deltaTime = Time.unscaledDeltaTime;
        timer += deltaTime;
        myTrans.Translate(new Vector3(0, speed * deltaTime, 0));
        if (timer > time)
        {
            FennoDex.Cache.CacheManager.unloadGameObject("Global", this.gameObject.name, this.gameObject);
            return;
        }
        // With change set, the letters stay opaque but still rise and expire.
        if (change)
        {
            return;
        }
        // Alpha is 1 - timer/time. With time 1 and timer 0.25, alpha is 0.75.
        float factor = timer / time;
        foreach (tk2dSprite t in childArray)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, 1 - factor);
        }
    }
}
