/*
 * Closes the single-summon result on click. It destroys the first child of the summon slot named 1
 * and of uiPsRootAttach, clears the fireworks and queues a Game.HeroToChips event when isChip is
 * set. It then reverts the summon view.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;

public class GainHeroDelegate : UIDelegate
{

		public SummonHeroDelegate summonHero;
		private GameObject homeRoot ;

        public void onClick (GameObject obj)
        {
				
				if(homeRoot==null)
				{
					homeRoot=FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				}
				if (summonHero.summonOne.transform.FindChild ("1").childCount != 0) {
					
						GameObject.Destroy (summonHero.summonOne.transform.FindChild ("1").GetChild (0).gameObject);
				}
				if (UIManager.Instance.uiPsRootAttach.childCount != 0) {
						GameObject.Destroy (UIManager.Instance.uiPsRootAttach.GetChild (0).gameObject);
				}
				UIManager.Instance.destroyFireworksEffects ();
				
				if (summonHero.isChip) {
						
						GameEvent ge = LuaUtil.createGameEvent ("Game.HeroToChips");
						
						EventManager.Instance.pushEvent (ge, summonHero.uiRoot);
				}
				
		
				
				summonHero.revert ();
		}
}
