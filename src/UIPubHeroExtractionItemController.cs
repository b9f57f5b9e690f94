/*
 * Fills one hero card from a DHero. The card shows a quality frame, a star row, the enhancement
 * level, the name and a job icon. It also adds a newly instantiated hero model under anchor,
 * turned right and playing idle.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class UIPubHeroExtractionItemController : UIController {

	public UILabel qhLv;
	public UISprite quilatyKuang;
	public UISprite jobSprite;
	public Object heroObj;
    public Transform anchor;
    public GameObject kuang;
    public DHero heroData { get; set; }
    

    public UILabel name;

    public Transform starRoot;
    public Transform effectAnchor;

    /// <summary>
    /// A null hero is stored and returns early, leaving whatever the card showed before; a failed
    /// spec lookup likewise changes no visuals.
    /// </summary>
    public void setData ( DHero param, Transform camera ) {
        this.heroData = param;
        if (this.heroData == null)
        {
            return;
        }
        IHero specData = FennoDexApplication.getSpecItem<IHero>(this.heroData.RefId);
        if (specData != null)
        {
            int quality = specData.Quality;
            // The frame sprite name is built from quality, e.g. quality 3 gives "pinzhik3-1".
            quilatyKuang.spriteName = "pinzhik" + quality.ToString() + "-1";

            // A previous model under anchor is destroyed before the new one is added, so repeated
            // calls replace the model instead of stacking copies; only child 0 is removed.
            if (this.anchor.childCount != 0)
            {

                Object.Destroy(this.anchor.GetChild(0).gameObject);
            }

            GameObject heroRep = Instantiate(heroObj) as GameObject;
            LuaUtil.initGameObject(heroRep, this.anchor, null);

            // starRoot needs at least five children; with Star 3, children 0–2 are shown and 3–4
            // hidden.
            for (int i = 1; i <= 5; ++i)
            {
                if (i <= specData.Star)
                {
                    this.starRoot.GetChild(i - 1).gameObject.SetActive(true);
                }
                else
                {
                    this.starRoot.GetChild(i - 1).gameObject.SetActive(false);
                }
            }

            // Enhancement level 0 shows an empty label rather than "+0".
            if (this.heroData.QhLevel != 0)
            {
                this.qhLv.text = "+" + this.heroData.QhLevel.ToString();
            }
            else
            {
                this.qhLv.text = string.Empty;
            }

            JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
            this.name.text = JsonUtil.getString(stringData, "ui.hero.name." + specData.Id, new System.Object[0]);

            // Jobs other than 1, 2 or 3 leave the job sprite as it was.
            if (specData.Job == 1)
            {
                this.jobSprite.spriteName = "zhanshi1";
            }
            else if (specData.Job == 2)
            {
                this.jobSprite.spriteName = "fashi1";
            }
            else if (specData.Job == 3)
            {
                this.jobSprite.spriteName = "mushi1";
            }

            // The heroObj prefab must carry a UIHeroController; the camera is handed to it before
            // its data is set.
            UIHeroController heroCtrl = heroRep.GetComponent<UIHeroController>();
            heroCtrl.refCameraTrans = camera;
            heroCtrl.setData(this.heroData);
            heroCtrl.turnRight();
            heroCtrl.setBaseAnimation("idle", 1.0f);
        }
    }

	
	private void Start () {
        this.initBackground();
	}
}
