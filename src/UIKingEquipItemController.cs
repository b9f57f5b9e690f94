/*
 * Shows an equipment icon from a spec id passed to InitItem, which must be a string, and keeps the
 * spec in equipSpec.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.bean.game.spec;

public class UIKingEquipItemController : UIItemController
{
    public IEquip equipSpec { get; private set; }



    public UISprite uiEquipicon;

    public override void InitItem(object param)
    {
        string param1 = (string)param;

        equipSpec = FennoDexApplication.getSpecItem<IEquip>(param1);
        // An unknown id leaves the sprite unchanged, and equipSpec stays null.
        if (equipSpec == null)
        {
            return;
        }
        uiEquipicon.spriteName = equipSpec.Icon;
    }
    
}
