/*
 * Declares a delegate that holds a root object and a private king detail controller field. It
 * defines no methods of its own.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 国库增加国力
/// </summary>
public class TaxAddToKingdomDelegate : UIDelegate
{

    /** 本UI所在的根节点 */
    public GameObject root;
    private UIKingDetailController ctrl;

}
