/*
 * Each time this object is enabled, fetches the UIEquipChipController from the object assigned to
 * UIRoot.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UIDesChipComInterfaceController : UIController
{


    public GameObject UIRoot;



    private void OnEnable()
    {
        UIEquipChipController UIChipCtrl = this.UIRoot.GetComponent<UIEquipChipController>();
        
    }

}
