/*
 * Shows one dialogue line with a speaker portrait on the left or right. init hides the other side
 * and sets the localized name and content from the "string" config. It then calls both portrait
 * helpers with the role id. Each helper first destroys the textures it owns, then fills a portrait
 * for its kind of id: "king…" gives the kingdom head, "hero-…" the hero head, "m-…" the monster
 * image, and any other id is used as a sprite name. OnDestroy destroys whatever textures remain.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.Action;
using com.model.thrift.game;

public class UIDialogueController : UIController
{

    public UILabel headName_l;
    public UISprite headSprite_l;
    public UILabel headName_r;
    public UISprite headSprite_r;
    public UILabel content;

    public UITexture headTex_l;
    public UITexture headTex_r;

    public UITexture headTex_Hero_r;
    public UITexture headTex_Monster_l;
    /// <summary>
    /// isLeft is copied here before the helpers run, because they read it. 1 means left; any other
    /// value means right.
    /// </summary>
    private int isVer;

    public void init(string content, string roleId, string roleName, int isLeft)
    {
        LitJson.JsonData sConfig = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        isVer = isLeft;
        if (isLeft == 1)
        {
            headName_l.gameObject.SetActive(true);
            headName_l.transform.parent.gameObject.SetActive(true);
            headSprite_r.gameObject.SetActive(false);
            headTex_r.gameObject.SetActive(false);
            headName_r.gameObject.SetActive(false);
            headName_r.transform.parent.gameObject.SetActive(false);

            headName_l.text = JsonUtil.getString(sConfig, roleName);
            // The left side runs the hero helper first and the monster helper second. The right
            // side reverses the order.
            setHeroTex(roleId);
            setMonsterTex(roleId);
        }
        else
        {
            headName_r.gameObject.SetActive(true);
            headName_r.transform.parent.gameObject.SetActive(true);
            headSprite_l.gameObject.SetActive(false);
            headTex_l.gameObject.SetActive(false);
            headName_l.gameObject.SetActive(false);
            headName_l.transform.parent.gameObject.SetActive(false);

            headName_r.text = JsonUtil.getString(sConfig, roleName);
            setMonsterTex(roleId);
            setHeroTex(roleId);
        }

        // content is a key into the string config, not display text.
        this.content.text = JsonUtil.getString(sConfig, content);
    }

    private void setHeroTex(string heroName)
    {
        FennoDex.Log.Logger.i("hero head icon : " + heroName);
        // Destroys the textures from the previous call before new ones are assigned.
        if (headTex_l.mainTexture != null)
        {
            GameObject.Destroy(headTex_l.mainTexture);
            headTex_l.mainTexture = null;
        }
        if (headTex_Hero_r.mainTexture != null)
        {
            GameObject.Destroy(headTex_Hero_r.mainTexture);
            headTex_Hero_r.mainTexture = null;
        }
        // The kingdom head always goes on the left texture, whatever isVer is. The name changes to
        // the kingdom's name only when "DKingdom" is set.
        if (heroName.StartsWith("king"))
        {
            headSprite_l.gameObject.SetActive(false);
            headTex_l.gameObject.SetActive(true);
            if (FennoDexApplication.Instance.Variables.ContainsKey("DKingdom"))
            {
                DKingdom kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
                headTex_l.mainTexture = UIKingdomController.generateKingHeadTexture(kingdom, true, UIRoleController.CS_HERO_BODY);
                headName_l.text = kingdom.Name;
            }
        }
        else if (heroName.StartsWith("hero-"))
        {
            // The boolean passed to the generator follows the side: true on the left, false on the
            // right.
            IHero hero = FennoDexApplication.getSpecItem<IHero>(heroName);
            if (isVer == 1)
            {
                headSprite_l.gameObject.SetActive(false);
                headTex_l.gameObject.SetActive(true);
                headTex_l.mainTexture = UIHeroController.generateHeroHeadTexture(hero, true, UIRoleController.CS_HERO_BODY);
            }
            else
            {
                headSprite_r.gameObject.SetActive(false);
                headTex_Hero_r.gameObject.SetActive(true);
                headTex_Hero_r.mainTexture = UIHeroController.generateHeroHeadTexture(hero, false, UIRoleController.CS_HERO_BODY);
            }
        }
        else if (!heroName.StartsWith("m-"))
        {
            if (isVer == 1)
            {
                headSprite_l.gameObject.SetActive(true);
                headTex_l.gameObject.SetActive(false);
                headSprite_l.spriteName = heroName;
            }
            else
            {
                headSprite_r.gameObject.SetActive(true);
                headTex_r.gameObject.SetActive(false);
                headSprite_r.spriteName = heroName;
            }
        }
        FennoDex.Log.Logger.i("hero head icon end");
    }

    private void setMonsterTex(string monsterName)
    {
        FennoDex.Log.Logger.i("monster head icon : " + monsterName);
        // Both headTex_r and the left monster portrait headTex_Monster_l are released here.
        if (headTex_Monster_l.mainTexture != null)
        {
            GameObject.Destroy(headTex_Monster_l.mainTexture);
            headTex_Monster_l.mainTexture = null;
        }
        // The left monster texture is hidden on every call and shown again only for an "m-" id on
        // the left.
        headTex_Monster_l.gameObject.SetActive(false);
        if (headTex_r.mainTexture != null)
        {
            GameObject.Destroy(headTex_r.mainTexture);
            headTex_r.mainTexture = null;
        }
        if (monsterName.StartsWith("m-"))
        {
            IMonster monster = FennoDexApplication.getSpecItem<IMonster>(monsterName);
            if (isVer == 1)
            {
                headSprite_l.gameObject.SetActive(false);
                headTex_Monster_l.gameObject.SetActive(true);
                headTex_Monster_l.mainTexture = UIMonsterController.generateMonsterTexture(monster, true, UIRoleController.CS_MONSTER_BODY);
            }
            else
            {
                headSprite_r.gameObject.SetActive(false);
                headTex_r.gameObject.SetActive(true);
                headTex_r.mainTexture = UIMonsterController.generateMonsterTexture(monster, false, UIRoleController.CS_MONSTER_BODY);
            }
        }
        else if (!monsterName.StartsWith("hero"))
        {
            if (isVer == 1)
            {
                headSprite_l.gameObject.SetActive(true);
                headTex_l.gameObject.SetActive(false);
                headSprite_l.spriteName = monsterName;
            }
            else
            {
                headSprite_r.gameObject.SetActive(true);
                headTex_r.gameObject.SetActive(false);
                headSprite_r.spriteName = monsterName;
            }
        }
        FennoDex.Log.Logger.i("monster head icon end");
    }
    /// <summary>
    /// Releases all four portrait textures when the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (headTex_Hero_r.mainTexture != null)
        {
            GameObject.Destroy(headTex_Hero_r.mainTexture);
            headTex_Hero_r.mainTexture = null;
        }
        if (headTex_Monster_l.mainTexture != null)
        {
            GameObject.Destroy(headTex_Monster_l.mainTexture);
            headTex_Monster_l.mainTexture = null;
        }
        if (headTex_l.mainTexture != null)
        {
            GameObject.Destroy(headTex_l.mainTexture);
            headTex_l.mainTexture = null;
        }
        if (headTex_r.mainTexture != null)
        {
            GameObject.Destroy(headTex_r.mainTexture);
            headTex_r.mainTexture = null;
        }
    }
}
