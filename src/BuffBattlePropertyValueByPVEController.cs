/*
 * Buff of type 13. In a PVE battle whose elementType equals Param1, it adds param[2] to the
 * target's fixedBattle slot Param2 - 1 and removes it again on destroy.
 */
using UnityEngine;

public class BuffBattlePropertyValueByPVEController : BuffController
{
    void Start()
    {
        base.Start();
        type = 13;

        init(0, duration);

		int elementType = (int)buffSpec.Param1;
		int propertyName = (int)buffSpec.Param2;
		float propertyValue = param[2];

        if (targetCtrl.ctrlRoot is BattlePVEController)
        {
            BattlePVEController battleCtrl = targetCtrl.ctrlRoot as BattlePVEController;
            if (battleCtrl.elementType == elementType)
            {
                targetCtrl.fixedBattle[propertyName - 1] += propertyValue;
            }
        }
    }

    public override bool destroy()
    {
        if (base.destroy())
        {
			int elementType = (int)buffSpec.Param1;
			int propertyName = (int)buffSpec.Param2;
			float propertyValue = param[2];
            
            // Removal repeats the same checks, so it subtracts only what Start added, and only
            // when base.destroy returned true.
            if (targetCtrl.ctrlRoot is BattlePVEController)
            {
                BattlePVEController battleCtrl = targetCtrl.ctrlRoot as BattlePVEController;
                if (battleCtrl.elementType == elementType)
                {
                    targetCtrl.fixedBattle[propertyName - 1] -= propertyValue;
                }
            }

            return true;
        }
        return false;
    }
}
