/*
 * Swaps avatar parts on the "A-" keyed containers of this object's collection. It first hides
 * every such container, then shows the ones matched by the given part names, or by a monster
 * sprite collection loaded from a bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Scene;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Resource;
using FennoDex.Controller;
using FennoDex.Log;

public class UpdateAvatorController : NormalController
{
	public GameObject avatorObj;
	
	public void updateRoleAvator(List<string> comps) {
		//clear
		foreach (GameObjectCollectionItem item in this.gameObjectParam.param) {
			if (item.key.StartsWith("A-")) {
				item.obj.SetActive(false);
			}
		}
		
		foreach (string comp in comps) {
			// Each part name must contain a dash: "LT-3" selects prefix LT and the container A-LT.
			// A part whose sprite cannot be set is hidden.
			string prefix = comp.Substring(0, comp.IndexOf('-'));
			GameObject container = this.gameObjectParam.getValue("A-" + prefix);
			if (container!=null) {
				if (!container.GetComponent<tk2dSprite>().SetSprite(comp)) {
					container.SetActive(false);
				}else{
					container.SetActive(true);
				}
				
				// An LT part is also shown on the RT container, so one name fills both sides.
				if (prefix.Equals("LT")) {
					prefix = "RT";
					container = this.gameObjectParam.getValue("A-" + prefix);
					container.GetComponent<tk2dSprite>().SetSprite(comp);
					container.SetActive(true);
				}
			}
		}
	}

	public void updateMonsterAvator(int type, int idx)
	{
		//clear
		foreach (GameObjectCollectionItem item in this.gameObjectParam.param) {
			if (item.key.StartsWith("A-")) {
				item.obj.SetActive(false);
			}
		}
		
		// For type 2 and idx 5, this loads asset "MA-2-5.prefab" from bundle "MA-2".
		UnityEngine.GameObject collectionObj = ResourceManager.Instance.loadFromBundle("MA-"+type, "MA-"+type+"-"+idx+".prefab") as UnityEngine.GameObject;
		tk2dSpriteCollectionData collection = collectionObj.GetComponent<tk2dSpriteCollectionData>();
		
		//set
		foreach (GameObjectCollectionItem item in this.gameObjectParam.param) {
			//check
			if (item.key.StartsWith("A-")) {
				UnityEngine.GameObject container = item.obj;
				// Each "A-" slot shows the sprite named after its key minus "A-". Slots without
				// such a sprite get sprite "1" and stay hidden.
				if (collection.GetSpriteDefinition(item.key.Substring(2)) != null) {
					container.GetComponent<tk2dSprite>().SetSprite(collection, item.key.Substring(2));
					container.SetActive(true);
					Logger.d ("-----" + item.key.Substring (2));
				} else {
					container.GetComponent<tk2dSprite>().SetSprite(collection, "1");
					container.SetActive(false);
					Logger.d ("----- default");
				}
			}
		}
	}

	public GameObject getComponent(string key) {
		return this.gameObjectParam.getValue(key);
	}
}
