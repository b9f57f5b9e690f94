/*
 * Builds the summon menu. init fills the gift-voucher and diamond labels, then instantiates one or
 * three summon entries into a UIGrid depending on the global "isTime" flag, and repositions the
 * grid. After init has run, each re-enable refreshes the labels and the first entry's
 * remaining-draw counter.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;

public class UIPubHeroSummonController : UIController {

    public UILabel diamond;
	public UILabel liQuan1;
	public Transform gridAnchor;
	public GameObject pubHeroSummonItem;
    private bool inited;
	public int titleNum = 4;
	
	private void Start () {
        this.initBackground();
		this.gridAnchor.GetComponent<UIGrid>().Reposition();
	}

	private void OnEnable () {
		if ( !this.inited ) {
			return;
		}
		this.initUIInfo();
        // Only the first grid child is refreshed and it must carry a
        // UIPubHeroSummonItemController; its count uses the same 10 minus DiamondHero as the
        // item's own init.
        if (this.gridAnchor.childCount != 0)
        {
            UIPubHeroSummonItemController gridItem = this.gridAnchor.GetChild(0).GetComponent<UIPubHeroSummonItemController>();
            DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
           
            gridItem.num.text = (10 - profile.DiamondHero).ToString();
        }
	}

	public override void init ( object param ) {
		this.transData = param;
		this.initUIInfo();
        // The unboxing cast needs "isTime" to be present and to hold a bool.
        bool isTime =(bool)FennoDexApplication.Instance.Variables["isTime"];
       
        if (isTime == true)
        {
            // Entries 1, 2 and 3 get object names "3", "1" and "2"; the index i, not the name,
            // selects each entry's texture.
            for (int i = 1; i <= 3; ++i )
            {
                int j = 0;
                if (i == 1)
                {
                    j = 3;
                }
                else if (i == 2)
                {
                    j = 1;
                }
                else if (i == 3)
                {
                    j = 2;
                }
                GameObject item = Instantiate(this.pubHeroSummonItem) as GameObject;
                LuaUtil.initGameObject(item, this.gridAnchor, j.ToString());
                UIPubHeroSummonItemController itemCtrl = item.GetComponent<UIPubHeroSummonItemController>();
                itemCtrl.init(i);
               
            }
        }
        else {
            // Outside the timed case a single entry with index 5 is created, which selects the
            // fifth texture.
            GameObject item = Instantiate(this.pubHeroSummonItem) as GameObject;
            LuaUtil.initGameObject(item, this.gridAnchor,"5");
            UIPubHeroSummonItemController itemCtrl = item.GetComponent<UIPubHeroSummonItemController>();
            itemCtrl.init(5);

            
        }
        
        this.gridAnchor.GetComponent<UIGrid>().Reposition();
		this.inited = true;
	}

	private void initUIInfo () {
        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        System.Object result;
		// A missing "PropGift" entry shows a voucher count of 0.
		bool isHaveReward = FennoDexApplication.Instance.Variables.TryGetValue( "PropGift", out result );
		if ( isHaveReward ) {
			DProp prop = FennoDexApplication.Instance.Variables[ "PropGift" ] as DProp;
			this.liQuan1.text = prop.PropNum.ToString();
		}
		else {
			this.liQuan1.text = "0";
		}
        // CurRes index 1 supplies the diamond label; the profile must already be stored under
        // "DPlayerProfile".
        this.diamond.text = profile.CurRes[1].ToString();
	}
}
