/*
 * Dispels buffs once. When Param1 is 0 it removes the target's buffs with BuffType 1, and when
 * Param1 is 1 it removes those with BuffType -1. After that it destroys itself.
 */
using UnityEngine;
using FennoDex.Resource;
using System.Collections.Generic;

public class BuffRemoveController : BuffController
{


    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 29;
        int cType = (int)buffSpec.Param1;
        // Buffs are gathered first and destroyed afterwards, so no destroy call runs inside the
        // foreach over buffTable.
        List<BuffController> pendingBuff = new List<BuffController>();
        // Nothing is removed when the target's curBattle[2] is zero or below, or when it has no
        // buffs.
        if(targetCtrl.curBattle[2] > 0 && targetCtrl.buffTable.Count != 0 ){
            foreach(BuffController buff in targetCtrl.buffTable){
                if(buff.buffSpec.BuffType == 1 && cType == 0){
                    pendingBuff.Add(buff);
                }else if(buff.buffSpec.BuffType == -1 && cType == 1){
                    pendingBuff.Add(buff);
                }
            }
            if(pendingBuff.Count != 0){
                for(int i = 0; i < pendingBuff.Count; i++){
                pendingBuff[i].destroy();
                }
            }
        }
        destroy();
    }
}
