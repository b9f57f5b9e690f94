/*
 * Shows one summon entry's texture for a 1-based index. For example, index 5 selects
 * textureList[4]. The remaining-draw count (10 minus DiamondHero) is shown only when that texture
 * is named "jiuguan5".
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;


public class UIPubHeroSummonItemController : UIController {
    public UITexture texture;
    public List<Texture> textureList = new List<Texture>();
    public UILabel num;

    public override void init ( object param ) {
        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // param must be a boxed int from 1 to textureList.Count.
        int n = (int)param;
        texture.mainTexture = null;
        if (textureList[n - 1].name == "jiuguan5")
        {
            num.gameObject.SetActive(true);
            num.text = (10-profile.DiamondHero).ToString();
        }
        else {
            num.gameObject.SetActive(false);
        }
        texture.mainTexture = textureList[n-1];   
	}
    
}
