/*
 * Asks the server for a fresh set of arena opponents. The response's new opponents are appended to
 * its ten-opponent list. That list is sorted and stored as "RandEnemyList". Every thumbnail on the
 * PVP scene's controller is then redrawn.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using UnityEngine;
using com.model.thrift.game;
using System;

public class RefreshEnemyDelegate : UIDelegate {
	
	public void onClick (GameObject obj) {

        HttpRequest req = HttpRequest.createInstance(typeof(MArenaOperation));
        req.HandleMessage = handleHttpMessage;
        MArenaOperation objRna = req.RequestData as MArenaOperation;

        objRna.OpType = MArenaOperationConstants.REFRESH_ENEMY;
        
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
	}

    private void handleHttpMessage(IRequest req)
    {
        MArenaOperation objRes = MessageUtil.getResponseData(req) as MArenaOperation; 

        // With no new opponents the stored list is left as it was, but the thumbnails are still
        // refreshed below.
        if (objRes.ReArenaList != null)
        {
            foreach (DArena arena in objRes.ReArenaList)
            {
                objRes.TenArenaList.Add(arena);
            }
            // Sorted by ranking, highest first; see comPare.
            objRes.TenArenaList.Sort(comPare);
            
            LuaUtil.setValueWithKeyToDictionary<string>(FennoDexApplication.Instance.Variables, "RandEnemyList",
                                                        objRes.TenArenaList);
        }
        GameObject root = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
        PvpController rootCtrl = root.GetComponent<PvpController>();
        foreach (Transform item in rootCtrl.itemArray)
        {
            rootCtrl.updateThumbs(item);
        }
        K0Util.instance.checkMessageExtension(objRes);
        UIManager.waiting.hide();


    }

    /// <summary>
    /// Orders arenas by Ranking_K descending: left 50 and right 30 gives -1, so 50 comes first.
    /// Equal rankings give 0, and List.Sort may then swap them.
    /// </summary>
    private int comPare(DArena left, DArena right)
    {
        if (left.Ranking_K > right.Ranking_K)
        {
            return -1;
        }
        else if (left.Ranking_K < right.Ranking_K)
        {
            return 1;
        }
        return 0;
    }
}
