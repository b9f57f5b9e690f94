/*
 * Plays the opening sequence for the chosen soul box hero. init reads the "selectSoulhero"
 * variable and then creates one box of type 2. That box's selectBox plays the open animation and
 * sends the claim request when the animation ends.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Event;

public class UISummonSoulBoxController : UIController {
    public Object boxItem;
    public Transform boxtrans;
    private string heroRefId;

    void Start()
    {
        initBackground();
    }

	public override void init(object param)
	{
        heroRefId = (string)FennoDexApplication.Instance.Variables["selectSoulhero"];
        createBox();
    }


    private void createBox() {
        GameObject go = Instantiate(boxItem) as GameObject;
        go.initGameObject(boxtrans, null);
        SoulBoxController sbc = go.GetComponent<SoulBoxController>();
        sbc.setBoxType(2);
        sbc.selectBox();//播放魂匣获得动画
    }
}
