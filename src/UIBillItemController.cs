/*
 * Fills one announcement row. The title and the optional content text are looked up as keys in the
 * "string" config. OnDestroy destroys every texture in texList and empties it.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Loader;
using FennoDex.Resource;
using UnityEngine;



public class UIBillItemController : UIItemController
{
    public UILabel title;

    public UILabel content1;

    public GameObject contentGameObj;

    private DAnnouncement myInfo;

    private List<string> downloadList;

    private List<ILoader> loaderList;

    private List<Texture> texList = new List<Texture>();

    public override void InitItem(object param)
    {
        myInfo = param as DAnnouncement;

        LitJson.JsonData stringsConfig = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;

        title.text = FennoDex.Util.JsonUtil.getString(stringsConfig, myInfo.Title);


        // Rows built without a content label show only the title.
        if (content1 != null)
        {
            content1.text = FennoDex.Util.JsonUtil.getString(stringsConfig, myInfo.Content);
        }
    }

    void OnDestroy()
    {
        foreach (var v in texList)
        {
            // DestroyImmediate frees each texture at once, instead of at the end of the frame.
            UnityEngine.Object.DestroyImmediate(v);
        }

        texList.Clear();
    }
}
