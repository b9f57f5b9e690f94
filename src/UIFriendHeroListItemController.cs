/*
 * Fills one hero card in the friend list. InitItem takes a DHero and looks up its spec. It then
 * sets the name, level, quality and job sprites, stars, element icon, 3D model, four battle
 * values, the QhLevel badge and the skill tips. uiRootCtrl must be set before InitItem because the
 * model uses its viewCamera.
 */
using LitJson;
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;

public class UIFriendHeroListItemController : UIItemController
{
    public Object roleRoot;
    public Transform avatorAnchor;
    public UILabel name;
    public UILabel level;
    public UISprite quality;
    public UISprite qualityBackground;
    public UISprite jobSprite;
    public Transform starRoot;
    public UISprite giftIcon;
    public UnityEngine.GameObject qhLevel;
	protected JsonData str;
	
	public UISprite activeSkillSprite;
	public UISprite passiveSkillSprite;
	
	public GameObject tipAhchor1;
	public GameObject tipAnchor2;
	
	public UILabel[] battlePropretyLabels = new UILabel[4];
	
    public UIWorldFriendListController uiRootCtrl {get;set;}

    public DHero heroData { get; set; }

    public IHero heroInfo { get; set; }

    public override void InitItem(object param)
    {
        heroData = param as DHero;
        str = FennoDexApplication.Instance.Config ["string"] as JsonData;
        heroInfo = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        
        name.text = JsonUtil.getString(str, "ui.hero.name." + heroData.RefId);
        level.text = heroData.Level.ToString();
        
        // Quality picks the sprites by suffix, so quality 3 gives "pinzhik3" and "pinzhidi3".
        quality.spriteName = "pinzhik" + heroInfo.Quality;
        qualityBackground.spriteName = "pinzhidi" + heroInfo.Quality;
        
        // Job values other than 1, 2 and 3 leave the job sprite unchanged.
        if(heroInfo.Job == 1)
            jobSprite.spriteName = "zhanshi1";
        else if(heroInfo.Job == 2)
            jobSprite.spriteName = "fashi1";
        else if(heroInfo.Job == 3)
            jobSprite.spriteName = "mushi1";
        
        starRoot.FindChild("sijiao").GetComponent<UISprite>().spriteName = "pinzhi" + heroInfo.Quality;
        
        int starNum = heroData.Star;
        // Children xing-1 to xing-5 are toggled. A Star of 7 still shows five, and 0 shows none.
        for (int i = 1; i <= 5; i++)
        {
            if(i <= starNum)
                starRoot.FindChild("xing-" + i).gameObject.SetActive(true);
            else
                starRoot.FindChild("xing-" + i).gameObject.SetActive(false);
        }
        
        IDungeon dungeonInfo = FennoDexApplication.getSpecItem<IDungeon>(heroInfo.Gift);
        giftIcon.spriteName = "ui-icon-buff-" + heroInfo.ElementMain;
        
        GameObject roleGameObj = Instantiate(roleRoot) as GameObject;
        LuaUtil.initGameObject(roleGameObj, avatorAnchor, null);
        UIHeroController ctrl = roleGameObj.GetComponent<UIHeroController>();
        ctrl.refCameraTrans = uiRootCtrl.viewCamera;
        ctrl.setData(heroData);
        ctrl.setBaseAnimation("idle", 1.0f);
        ctrl.turnRight();
        
		float[] hero_battlePropreties = LuaUtil.getBattleAttribute(heroData,string.Empty);
		// Only the first four values are shown, one per label in battlePropretyLabels.
		for(int i = 0;i<4;i++) {
			battlePropretyLabels[i].text = hero_battlePropreties[i].ToString();
		}
		
        // QhLevel 0 hides the badge; otherwise its label shows the value.
        if(heroData.QhLevel == 0)
        {
            qhLevel.SetActive(false);
        }else
        {
            UILabel label = qhLevel.GetComponent<UILabel>();
            label.text = heroData.QhLevel.ToString();
        }
		
		ISkill acHeroSkill = FennoDexApplication.getSpecItem<ISkill>(heroInfo.ActiveSkill);
		ISkill paHeroSkill = FennoDexApplication.getSpecItem<ISkill>(heroInfo.PassiveSkill);
		// A skill not found in the spec hides its icon and gets no tip.
		if(acHeroSkill != null) {
			activeSkillSprite.spriteName = acHeroSkill.Icon;
			// The tip text joins the skill id and level with "X", so id S at level 2 gives "SX2".
			string tips = acHeroSkill.Id + "X" + heroData.ActiveSkillLv.ToString();
			UITipsController.attachTip(tipAhchor1, tips, TipOrientation.TO_RT);
		}else {
			activeSkillSprite.gameObject.SetActive(false);
		}
		if(paHeroSkill != null) {
			passiveSkillSprite.spriteName = paHeroSkill.Icon;
			string tips = paHeroSkill.Id + "X" + heroData.PassiveSkillLv.ToString();
			UITipsController.attachTip(tipAnchor2, tips, TipOrientation.TO_RT);
		}else {
			passiveSkillSprite.gameObject.SetActive(false);
		}
    }
}
