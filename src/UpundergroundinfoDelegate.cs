/*
 * Moves the underground info panel to the layer numbered one less than the one shown, and
 * remembers that layer in rootLayer for the next tap.
 */
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Delegate;
using UnityEngine;

public class UpundergroundinfoDelegate : UIDelegate
{

    public GameObject rootctrl;

    private UIUndergroundInfoController rootCtrl;


    override public void onClick(GameObject obj)
    {
        if (rootCtrl == null) rootCtrl = rootctrl.GetComponent<UIUndergroundInfoController>();

        List<DDungeon> dungeonList = FennoDex.Application.FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;

        DungeonController tData = rootCtrl.transData as DungeonController; //获取某层的数据

        //处理切换一层加载2层数据的错误 逻辑应该通过transData来切换，rootLayer的值应该在别的地方保存
        //这里使用rootLayer的值来进行出处理
        if (rootCtrl.rootLayer == 0)
        {
            // On the first tap rootLayer is 0, so it is seeded from the layer of the dungeon the
            // panel was opened with.
            rootCtrl.rootLayer = tData.data.Layer;
        }

        int layer = rootCtrl.rootLayer - 1;
        int floorIdx = layer;

        // From rootLayer 3 the panel shows layer 2, but from rootLayer 1 the computed 0 returns
        // with nothing changed.
        if (floorIdx < 1) { return; }

        DDungeon data = null;
        // If no dungeon has that layer, data stays null and is still passed to dungeonInfo.
        foreach (DDungeon item in dungeonList)
        {
            if (item.Layer == layer)
            {
                data = item;
                break;
            }
        }
        rootCtrl.dungeonInfo(data);
        rootCtrl.rootLayer = layer;



    }
}
