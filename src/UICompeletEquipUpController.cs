/*
 * Equipment-upgrade completion panel. Start draws the background and clears the icon. Update sets
 * a fixed sprite once 0.5 s have passed. Detail shows the item's stars and its +level.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Resource;
public class UICompeletEquipUpController : UIController{

    public UIEquipUpController equipUpCtrl { get; set; }
    public DEquip equipData { get; set; }
    public UISprite equipIcon;
    public UILabel level;
    public Transform starRoot;

    private float timer = 0;
    private bool isTime = false;

    void Start() {
        initBackground();

        this.equipIcon.spriteName = string.Empty;
    }

    // Update is called once per frame
    void Update() {
        if (!isTime) {
            timer = timer + Time.deltaTime;
            // Runs once: isTime stops the timer after the sprite is set.
            if (timer > 0.5f) {
                this.equipIcon.spriteName = "RWE-31";
                isTime = true;
            }
        }
    }

    public void Detail(DEquip equipData) {
        string refId = equipData.RefId;
        IEquip itemInfo = FennoDexApplication.getSpecItem<IEquip>(refId);
        string suitId = itemInfo.SuitId;
        LitJson.JsonData sConfig = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;

        // Star children must be named "1" to "5". Example: Star 3 shows 1–3 and hides 4–5. A value
        // above 5 shows all five.
        for (int i = 1; i <= 5; i++) {
            if (i <= itemInfo.Star) {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
            } else {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }
        level.text = "+" + equipData.Level;
    }
}
