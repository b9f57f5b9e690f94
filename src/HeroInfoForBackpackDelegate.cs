/*
 * Its onClick is empty, so a click here does nothing by itself.
 */
using UnityEngine;
using FennoDex.Delegate;

public class HeroInfoForBackpackDelegate : UIDelegate
{

		public void onClick (GameObject obj)
		{
		}
}
