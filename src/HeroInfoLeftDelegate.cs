/*
 * Steps the hero detail page back to the previous hero in its show list. Start caches the
 * UIHeroInfoController from uiRoot with its reason and show list. It hides the left button when
 * the shown hero is first in the list or the page is in no-operation mode. Each click destroys the
 * current "hero" avatar child, moves the index one step back and looks the hero up again in the
 * player's or friend's lists. It swaps in that stored copy when its Mark is higher, then re-inits
 * the controller with the new hero, list and index.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;

/// <summary>
/// 英雄详细页的上一个英雄委托
/// </summary>
public class HeroInfoLeftDelegate : UIDelegate
{
    public GameObject uiRoot;
    public GameObject leftButton;
    public GameObject rightButton;
    private UIHeroInfoController ctrlRoot;
    private int index;
    private string reason;
    private List<DHero> tempHeroList = new List<DHero>();  

    void Start()
    {
        ctrlRoot = uiRoot.GetComponent<UIHeroInfoController>();
        index = ctrlRoot.heroIndex;
        reason = ctrlRoot.reason;
        // This is the controller's own list object, so the in-place replacement in onClick also
        // changes the controller's list.
        tempHeroList = ctrlRoot.showList;
        if (tempHeroList.Count != 0)
        {
            DHero tempHero = tempHeroList[0];
            DHero ctrlHero = ctrlRoot.heroData;
            // Matching is by Id_I: the button hides only when the shown hero is at index 0.
            if (tempHero.Id_I.Equals(ctrlHero.Id_I))
            {
                leftButton.SetActive(false);
            }
            else
            {
                leftButton.SetActive(true);
            }
        }

        // Checked after the list test, so no-operation mode hides the button regardless of
        // position.
        if (ctrlRoot.noOperation)
        {
            leftButton.SetActive(false);
        }
    }

    public void onClick(GameObject obj)
    {
        if (tempHeroList.Count != 0)
        {
            // The index is reread on each click so it follows the controller, which the right
            // delegate also moves.
            index = ctrlRoot.heroIndex;
            Destroy(ctrlRoot.avatorRoot.FindChild("hero").gameObject);
            index--;
            // Example: from index 1 the index becomes 0 and the left button hides. The right
            // button is always shown, because after a step back there is a hero to the right.
            if (index <= 0)
            {
                leftButton.SetActive(false);
            }
            else
            {
                leftButton.SetActive(true);
            }
            rightButton.SetActive(true);
            DHero heroData = tempHeroList[index];
            List<DHero> heroList = new List<DHero>();
            DHero mark = null;
            // isFriendHome picks the source list: F-HeroList when visiting a friend, otherwise
            // HeroList with HeroBagList as a fallback.
            bool phone = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
            if (phone)
            {
                heroList = FennoDexApplication.Instance.Variables["F-HeroList"] as List<DHero>;
                mark = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroData.Id_I) as DHero;
            }
            else
            {
                heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
                mark = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroData.Id_I) as DHero;
            }
            
            if (mark == null && !phone)
            {
                heroList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
                mark = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroData.Id_I) as DHero;
            }
            
            // When the stored copy has a higher Mark, the first list entry with the same Id_I is
            // replaced in place, and that copy is the one shown.
            if (heroData.Mark < mark.Mark)
            {
                for (int i = 0; i < tempHeroList.Count; i ++ )
                {
                    if (tempHeroList[i].Id_I.Equals(mark.Id_I))
                {
                    tempHeroList.Remove(tempHeroList[i]);
                    tempHeroList.Insert(i, mark);
                    heroData = mark;
                        break;
                    }
                }
            }

            List<DHero> showList = tempHeroList;
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("heroData", heroData);
            param.Add("reason", reason);
            param.Add("showList", showList);
            param.Add("index", index);
            // The controller is prepared for the switch before init receives the new parameters.
            ctrlRoot.switchHeroPrepare();
            ctrlRoot.init(param);
        }
    }
}
