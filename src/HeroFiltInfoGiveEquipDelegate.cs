/*
 * Filters the hero-info equip-give list by quality. Start finds the UIInfoEquipGiveController
 * three parents up and maps keys 0 to 2 to the quality toggles, so it must run before any click.
 * onClick turns the toggle states into a bool array indexed by quality and passes it to
 * sortAndFilt with type 0.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;

public class HeroFiltInfoGiveEquipDelegate : UIDelegate
{
		private UIInfoEquipGiveController uiRoot;
		private Dictionary<int, UIToggle> qualityTable = new Dictionary<int, UIToggle> ();
	
		void Start ()
		{
				uiRoot = transform.parent.parent.parent.gameObject.GetComponent<UIInfoEquipGiveController> ();
				for (int i = 0; i <= 2; i++) {
						qualityTable.Add (i, gameObjectParam.getValue ("quality-" + i.ToString ()).GetComponent<UIToggle> ());
				}
		}
		
		public void onClick (GameObject obj)
		{
			int type = 0;
			
			bool[] qualityBum = new bool[qualityTable.Count];
			for (int i = 0; i < qualityTable.Count; i++) {
				UIToggle raw = qualityTable [i];
					if(raw.value)
						qualityBum [i] = true;
					else
						qualityBum[i] = false;
			}
			uiRoot.sortAndFilt (type,qualityBum);
		}
}
