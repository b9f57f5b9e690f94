/*
 * Forwards a button click to the rebirth controller's automatic hero chip smelting.
 */
using UnityEngine;
using FennoDex.Delegate;

public class AutoSmeltHeroChipDelegate:UIDelegate
{
    public UIRebrithHeroController rootCtrl;
    
    public AutoSmeltHeroChipDelegate ()
    {
        
    }

    public void onClick(GameObject obj)
    {
        rootCtrl.onAutoSmellHeroChip();
    }
}
