/*
 * Shows one hero in a summon preview. setData paints the quality frames and job badge from the
 * hero spec and records which heroes the player owns. onReload later builds a cached avatar
 * dressed with the hero's equipment and face parts, greyed under the UIKingDetail-1 click type
 * when the hero is not owned. onUnload returns the avatar to the cache so a later reload can
 * rebuild it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using FennoDex.Util;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.Cache;

using Thrift.Protocol;

using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIPubHeroSummonPreviewItemController : ReloadableController {
  public UISprite quilatyKuang;
  public UISprite quilatyDi;
  public UISprite quilatyHua;
  public UISprite quilatyJiao;

  public Transform anchor;
  private GameObject avator = null;
  
  public RoleAvatorController avatorCtrl{ get; set;}

  private IHero spec = null;

  private string clickType;

  /// <summary>
  /// Owned hero ids from DBag, filled in by setData.
  /// </summary>
  private Dictionary<string, string> heroList = new Dictionary<string, string>();
  
  public void setData(IHero param, Transform camera, string type) {
    spec = param;
    if (spec != null) {
      int quality = spec.Quality;
      quilatyKuang.spriteName = "pinzhik" + quality.ToString();
      quilatyHua.spriteName = "pinzhidi" + quality.ToString();
      quilatyDi.spriteName = "pinzhik" + quality.ToString() + "-1";
      if (spec.Job == 1) {
        quilatyJiao.spriteName = "zhanshi1";
      } else if (spec.Job == 2) {
        quilatyJiao.spriteName = "fashi1";
      } else if (spec.Job == 3) {
        quilatyJiao.spriteName = "mushi1";
      }
    }

    refCameraTrans = camera.transform;

    var myHero = FennoDexApplication.Instance.Variables["DBag"] as DBag;
    IEnumerable<KeyValuePair<string, string>> allHero = myHero.DheroList.Concat(myHero.HeroList);
    // Keys from DheroList and HeroList must be distinct, because ToDictionary throws on a
    // duplicate key.
    heroList = allHero.ToDictionary(k => k.Key, e => e.Value);
    clickType = type;
  }
  
  protected override void onReload() {
    // Builds the avatar at most once per load; without a spec, only Loaded is set.
    if (avator == null && spec != null) {
      avator = CacheManager.loadGameObject("Global", "RA");
      // A failed cache load returns before Loaded is set, so the item stays unloaded.
      if (avator == null) {
        return;
      }
      
      avatorCtrl = avator.GetComponent<RoleAvatorController>();
      avatorCtrl.baseAnimation = "idle";
      avatorCtrl.rate = 1;
      LuaUtil.initGameObject(avator, anchor, "RA");
      avatorCtrl.exchangeLayer(avator, anchor.gameObject.layer);
      var combineArray = new List<string>();
      if (spec != null) {
        string[] Equip = spec.Equip;
        if (Equip != null ) {
          for (int i = 0; i < Equip.Length; i++) {
            string equipId = Equip[i];
            // Equipment slots holding the text "null" are skipped, and so are empty or "null"
            // element ids below.
            if (equipId != "null") {
              IEquip equip = FennoDexApplication.getSpecItem<IEquip>(equipId);
              foreach (string ele in equip.ElementId) {
                if (!ele.Equals(string.Empty) && !ele.Equals("null")) {
                  combineArray.Add(ele);
                }
              }
            }
          }
        }
      }
      foreach (string ele in spec.Face) {
        if (!ele.Equals(string.Empty) && !ele.Equals("null")) {
          combineArray.Add(ele);
        }
      }
      avatorCtrl.updateRoleAvator(combineArray);
      avatorCtrl.getComponent("A-MO-1").SetActive(false);
      avatorCtrl.turnRightImpl();
      // clickType comes from setData. Any type other than UIKingDetail-1 always shows the avatar
      // in colour.
      if (clickType.Equals("UIKingDetail-1")) {
        if (heroList.ContainsKey(spec.Id)) {
          avatorCtrl.setAvatorGrayState(false);
        } else {
          avatorCtrl.setAvatorGrayState(true);
        }
      }else {
        avatorCtrl.setAvatorGrayState(false);
      }
    }
    Loaded = true;
  }
  
  protected override void onUnload() {
    if (avator != null) {
      CacheManager.unloadGameObject("Global", avator.name, avator);
      avator = null;
      avatorCtrl = null;
      Loaded = false;
    }
  }
}
