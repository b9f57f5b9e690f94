/*
 * Drives the hero-draw panel. init caches the avatar's Animator and routes its animation events to
 * animationCallback. It then fills the price, gift-price, counter and soul-box displays through
 * initInfo. After the first init, each re-enable runs initInfo again, so the labels follow the
 * player's current profile and VIP state.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;
using LitJson;

public class UIPubHeroExtractionController : UIController {


    public UnityEngine.GameObject liQuanObj;
	public UILabel drawOncePrice;
	public UILabel drawTenPrice;
	public UILabel lijuan;
	public TextMesh num;
	public GameObject scene;
	public GameObject soulBox;
	public delegate void CALLBACK ( string e ) ;
	/// <summary>
	/// Set by the owner to receive event names forwarded from the avatar's AnimationEventListener;
	/// while it is null, events are dropped.
	/// </summary>
	public CALLBACK animationCallback { get; set; }

    public UIPubHeroSummonItemController itemCtrl { get; set; }
	public Animator animator { get; set; }
	
	public string baseAnimation { get; set; }
	public float rate { get; set; }
	public GameObject avatorObj;
	public int job;

	/// <summary>
	/// Becomes true at the end of init; OnEnable checks it so nothing is refreshed before itemCtrl
	/// and animator are set.
	/// </summary>
	public bool inited { get; set; }
	
	private void Start () {
        this.initBackground();
	}
	
	private void OnEnable () {
		if ( !this.inited ) {
			return;
		}

		this.initInfo();
    }

    public override void init ( object param ) {
		// The null check makes the Animator lookup and listener wiring happen once, even if init
		// runs again.
		if ( this.animator == null ) {
			this.animator = this.avatorObj.GetComponent<Animator>();
			this.avatorObj.GetComponent<AnimationEventListener>().callback = this.handleAnimationEvent;
		}
		this.itemCtrl = param as UIPubHeroSummonItemController;
		this.initInfo();
		this.inited = true;
	}

	public void initInfo () {
		this.baseAnimation = "idle";
		this.rate = 1.00f;
		// playAnimation uses animator, so initInfo must not run before init has fetched it.
		this.playAnimation();
        IHotel hotel = FennoDexApplication.getSpecItem<IHotel>("1");
        // Only the single-draw price goes through the VIP manager; the ten-draw and gift prices
        // are shown as stored in hotel spec "1".
        drawOncePrice.text = VipPrivilegeManager.instance.getVipSumonOneHalfRes(hotel.DrawOncePrice[1]).ToString();
        drawTenPrice.text = hotel.DrawTenPrice[1].ToString();
        lijuan.text = hotel.GiftPrice.ToString();
        setNum();
        judgePrivilege();


    }

	public void playAnimation () {
		// An animation name starting with "null" leaves the animator untouched.
		if ( !this.baseAnimation.StartsWith( "null" ) ) {
			this.animator.enabled = true;
			this.animator.speed = this.rate;
			this.animator.Play( this.baseAnimation );
		}
	}
	
	public void handleAnimationEvent ( string eve ) {
		if ( this.animationCallback != null ) {
			this.animationCallback( eve );
		}
	}

    public void setNum()
    {

        DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
        // Shows how many draws remain out of ten: with DiamondHero 7 the string gets "3".
        num.text = JsonUtil.getString(stringData, "ui.hotel.danchou1", new System.Object[] { (10-profile.DiamondHero).ToString() });
        
    }

    //判断特权 
    private void judgePrivilege()
    {

        ISoulBox isoulBox = FennoDexApplication.getSpecItem<ISoulBox>("1");
        int num = VipPrivilegeManager.instance.getVipSoulBox(isoulBox);
        // The soul box is visible only when the VIP manager returns 0 for soul box spec "1"; any
        // other value hides it.
        if (num == 0)
        {
            soulBox.SetActive(true);
        }
        else
        {
            soulBox.SetActive(false);
        }

    }

}
