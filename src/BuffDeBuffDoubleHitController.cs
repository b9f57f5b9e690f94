/*
 * Hits the target once for param[0] and then destroys itself. The hit happens only if the target
 * has curBattle[2] above zero, is not in the DIE state, and is in a state whose name contains
 * DIZZINESS.
 */
using System;
using UnityEngine;
using FennoDex.Resource;


public class BuffDeBuffDoubleHitController : BuffController
{
    private float hurt = 0f;
	// Use this for initialization
	void Start () 
	{
		base.Start();
        type = 30;
        hurt = param[0];
        if(targetCtrl.curBattle[2] > 0 && !targetCtrl.getCurStateName().Equals("DIE") && targetCtrl.getCurState().name.Contains("DIZZINESS"))
		    targetCtrl.beHitImpl(origCtrl, hurt,false);
        destroy();
	}

    /// <summary>
    /// The GameObject is destroyed and the target is told through onRemoveBuff only when
    /// base.destroy returns true.
    /// </summary>
    public override bool destroy()
    {
        if (base.destroy())
        {
            UnityEngine.Object.Destroy(gameObject);
            targetCtrl.onRemoveBuff(id);
            return true;
        }
        return false;
    }
}
