/*
 * Filters the equip-give hero list by quality. Start finds the UIEquipGiveController three parents
 * up and collects the toggles quality-0 to quality-2. Each click copies their states into a bool
 * array, so off, on, on gives [false, true, true], and calls sortAndFilt with type 0.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;

public class HeroFiltGiveEquipDelegate : UIDelegate
{
		private UIEquipGiveController uiRoot;
		private Dictionary<int, UIToggle> qualityTable = new Dictionary<int, UIToggle> ();
	
		void Start ()
		{
				uiRoot = transform.parent.parent.parent.gameObject.GetComponent<UIEquipGiveController> ();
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
