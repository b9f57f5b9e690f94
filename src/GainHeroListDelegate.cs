/*
 * Closes the ten-summon result by destroying the first child of each summon slot named 1 through
 * 10, where one exists, and then reverts the summon view.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using com.model.bean.game.spec;

public class GainHeroListDelegate : UIDelegate
{

		public SummonHeroDelegate summonHero;

        public void onClick (GameObject obj)
        {

				for(int i=0;i<10;i++)
				{
						if(summonHero.summonTen.transform.FindChild((i+1).ToString()).childCount!=0)
						{
							GameObject.Destroy (summonHero.summonTen.transform.FindChild((i+1).ToString()).GetChild (0).gameObject);
						}
				}
				summonHero.revert ();
		}
}
