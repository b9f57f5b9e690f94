/*
 * Shows one offered hero's head texture and localized name from its DHero. heroData is stored
 * before the spec lookup. When no hero spec exists for the RefId, heroData is still kept while the
 * texture and name stay unchanged.
 */
using FennoDex.Controller;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Util;

public class UISoulBoxHeadItemController : UIController {
    public DHero heroData { get; set; }
    public UITexture headTex;
    public UILabel heroName;

	public void setData(DHero heroData) {
        this.heroData = heroData;
        string refId = heroData.RefId;
        JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;
        IHero iHero = FennoDexApplication.getSpecItem<IHero>(refId);
        if (iHero == null)
            return;
        headTex.mainTexture = UIHeroController.generateHeroHeadTexture(iHero, true, UIRoleController.CS_HERO_HEAD);
        heroName.text = JsonUtil.getString(jd, "ui.hero.name." + refId);
    }
}
