/*
 * Fills a panel by setting up its background on Start and placing four copies of pubItemPrefab
 * under grid when init runs; the copies get no data here.
 */
using UnityEngine;
using LitJson;
using FennoDex.Util;
using FennoDex.Application;

public class UIHotelController : UIController
{

    public Transform grid;

    public GameObject pubItemPrefab;

    void Start()
    {
        initBackground();
    }

    public override void init(object param)
    {
		for(int i=0;i< 4;i++)
		{
            GameObject itemGameObject = Instantiate(pubItemPrefab) as GameObject;
            LuaUtil.initGameObject(itemGameObject, grid, null);
		}
    }


	
}
