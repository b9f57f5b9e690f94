using System;
using UnityEngine;
using FennoDex.Util;



/// <summary>
/// Class for UIChestController.
/// </summary>
public class UIChestController : UIItemController
{
    /// <summary>
    /// The award item prefab.
    /// </summary>
	public GameObject awardItemPrefab;
    /// <summary>
    /// The item achor.
    /// </summary>
	public Transform itemAchor;
    /// <summary>
    /// The chest.
    /// </summary>
	public GameObject chest;
    /// <summary>
    /// The anim event.
    /// </summary>
	public AnimationEventListener animEvent;
    /// <summary>
    /// The award item.
    /// </summary>
	private GameObject awardItem;

    /// <summary>
    /// Inits the item.
    /// </summary>
    /// <param name="param">Parameter.</param>
	public override void InitItem (object param)
	{
		// The award is created hidden and shown only when the chest animation fires its event.
		awardItem = UnityEngine.Object.Instantiate (awardItemPrefab) as GameObject;
		LuaUtil.initGameObject (awardItem, itemAchor, null);
		UIItemController awardController = awardItem.GetComponent<UIItemController> ();
		awardController.InitItem (param);
		awardItem.SetActive (false);
		animEvent.callback = showAwardItem;
	}

    /// <summary>
    /// Shows the award item.
    /// </summary>
    /// <param name="eve">Eve.</param>
	private void showAwardItem (string eve)
	{
		// Any event from the listener swaps the chest for the award; the event name is not
		// checked.
		awardItem.SetActive (true);
		chest.SetActive (false);
	}
}
