/*
 * Shows a localized text for the chosen sex: Start unboxes transData to an int, which throws if it
 * is not one, and reads "ui.chooseSex.name." plus that number.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;

public class UIKingNameController : UIController {

    public UILabel contentLabel;

    public int chooseSex { get; set; }
    void Start()
    {
        initBackground();
        chooseSex = (int)transData;
        JsonData lang = FennoDexApplication.Instance.Config["string"] as JsonData;
        contentLabel.text = JsonUtil.getString(lang,"ui.chooseSex.name."+chooseSex);
    }
}
