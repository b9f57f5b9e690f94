/*
 * Shows the text property on mesh once, at Start; changing text after Start does not update the
 * mesh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;

public class HeroBubbleController : MonoBehaviour
{
    public string text
    {
        get;
        set;
    }
    public TextMesh mesh;
    void Start()
    {
        mesh.text = this.text;
    }
}
