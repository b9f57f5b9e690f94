/*
 * Shows one of the dungeon's per-minute awards as an icon on a treasure sprite, and opens a bottom
 * drop panel naming that award when clicked. Start reads the third entry of the dungeon spec's
 * award list and picks an icon name and a localisation key for it. onClick passes that key to the
 * panel, stores the dungeon data in the application variables as "battleDunData", and then pushes
 * the popup event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;

using LitJson;

[ExecuteInEditMode]
public class DungeonTreasureController : FrameController, IInteractional
{
    public GameObject Root;
    public tk2dSprite sprite;
	
    private string itemName;
	
    void Start()
    {
        DungeonController ctrl = Root.GetComponent<DungeonController>();
        // Without a DungeonController or its data, Start returns early: the sprite is left
        // unchanged and itemName stays null.
        if (ctrl == null || ctrl.data == null)
            return;

        IDungeon dunSpec = FennoDexApplication.getSpecItem<IDungeon>(ctrl.data.RefId);
        string[] ids = dunSpec.PerMinuteAwardIdList;

        // Only the third award id (index 2) decides the icon, so the list needs at least three
        // entries.
        string t1 = ids[2];
		
        string itemIcon = string.Empty;
        // An id with a colon is read as a prop id before the colon. A prop of Type 10 picks one
        // icon and key; otherwise a whole id containing "gem" picks a second, and anything else a
        // third. For example, "x:5" whose prop has Type 10 gets "xingyaoshi" and
        // "ui.dungeon.drop4".
        if (t1.Contains(":")) {
            string id = t1.Split(':')[0];
            IProp spec = FennoDexApplication.getSpecItem<IProp>(id);
            if (spec.Type == 10) {
                itemIcon = "xingyaoshi";
                itemName = "ui.dungeon.drop4";
            }
            else if (t1.Contains("gem")) {
                itemIcon = "qianghuabaoshi";
                itemName = "ui.dungeon.drop2";
            }
            else {
                itemIcon = "fangwucailiao";
                itemName = "ui.dungeon.drop3";
            }
        }
        else if (t1.Contains("prop")) {
            IProp spec = FennoDexApplication.getSpecItem<IProp>(t1);
            itemIcon = spec.Icon;
            itemIcon = "xingyaoshi";
            itemName = "ui.dungeon.drop4";
        }
        else if (t1.Contains("gem")) {
            IGem spec = FennoDexApplication.getSpecItem<IGem>(t1);
            itemIcon = spec.Icon;
            itemIcon = "qianghuabaoshi";
            itemName = "ui.dungeon.drop2";
        }
        else if (t1.Contains("medica")) {
            IMedica spec = FennoDexApplication.getSpecItem<IMedica>(t1);
            itemIcon = spec.Icon;
            // Medica awards use their spec icon and a name key built from the award id itself.
            itemName = "ui.medica.name." + t1;
        }
        else if (t1.Contains("r0")) {
            itemIcon = "ui-icon-small-1";
            itemName = "ui.dungeon.drop1";
        }
        else if (t1.Contains("r1")) {
            itemIcon = "ui-icon-small-2";
            itemName = "ui.dungeon.drop5";
        }
        else if (t1.StartsWith("c-")) {
            IProp spec = FennoDexApplication.getSpecItem<IProp>(t1);
            itemIcon = spec.Icon;
            itemName = "ui.dungeon.drop";
        }

        sprite.SetSprite( itemIcon );
    }

    public override void onClick()
    {
        DungeonController dunCtrl = Root.GetComponent<DungeonController>();
        // Nothing opens while the dungeon has no data.
        if (dunCtrl.data == null)
            return;

        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIBottomDrop-1");
        e.Param.Add("bundleName", "Home");
        // The panel's parameters carry only itemName; the dungeon data travels through the shared
        // variables instead.
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("itemName", itemName);
        e.Param.Add("param", param);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "battleDunData", Root.GetComponent<DungeonController>().data);
        EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
        if (dunCtrl.data != null) {
            // The entry keyed by the dungeon id is set and then deleted, so after these two calls
            // the key is absent from PlayerPrefs.
            PlayerPrefs.SetInt(dunCtrl.data.Id_I, 2);
            PlayerPrefs.DeleteKey(dunCtrl.data.Id_I);
        }
    }
}
