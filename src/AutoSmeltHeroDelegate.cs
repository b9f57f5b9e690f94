/*
 * Forwards a button click to the rebirth controller's automatic hero smelting.
 */
using UnityEngine;
using FennoDex.Delegate;

public class AutoSmeltHeroDelegate:UIDelegate
{
    public UIRebrithHeroController rootCtrl;

    public AutoSmeltHeroDelegate()
    {

    }

    public void onClick(GameObject obj)
    {
        rootCtrl.onAutoSmellHero();
    }
}
