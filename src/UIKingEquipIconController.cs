/*
 * Displays one equipment icon. setInfo stores the equip data, sets the sprite from the spec and
 * shows the upgrade level as "+n", or no text at level 0. exchangeLayer moves an object and all of
 * its descendants to one layer.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UIKingEquipIconController : UIController
{

    public UISprite uiEquipicon;
    public UILabel reinforce;


    public DEquip equipData { get; set; }

    public DEquip equipData2 { get; set; }


    void Start()
    {
        initBackground();
    }
   
    public void setInfo(DEquip equipData, IEquip equipSpec)
    {
        this.equipData = equipData;
        int type = equipSpec.Type;

        if (reinforce != null)
        {
			// A level of 0 gives empty text, and a level of 3 gives "+3".
			if (equipData.Level!=0)
			{
				reinforce.text = "+"+equipData.Level.ToString();
			}else
			{
				reinforce.text = string.Empty;
			}
			
        }

        uiEquipicon.spriteName = equipSpec.Icon;

    }
    /// <summary>
    /// Recurses depth-first, visiting children from the last index down to the first.
    /// </summary>
    private void exchangeLayer(GameObject go, int mask)
    {
        go.layer = mask;
        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }
}
