/*
 * Deals one hit to the target, sized from a property of the caster, and then removes itself in the
 * same Start call.
 */
using FennoDex.Resource;

public class BuffDamageByStrengthController : BuffController
{
	// Use this for initialization
	void Start () 
	{
		base.Start();
        type = 7;
        int condition = (int)buffSpec.Param1;
        int prop = (int)buffSpec.Param2;
        float hp = 0;
        // Param1 picks the source. 1 uses getBattleProperty, 2 uses getElementProperty, 3 uses
        // curBattle at Param2-1, and 4 uses the first minus the third. Any other value leaves hp
        // at 0.
        if(condition == 1){
            hp = origCtrl.getBattleProperty(prop);
        }else if(condition == 2){
            hp = origCtrl.getElementProperty(prop);
        }else if(condition == 3){
            hp = origCtrl.curBattle[prop-1];
        }else if(condition == 4){
            hp = origCtrl.getBattleProperty(prop) - origCtrl.curBattle[prop-1];
        }
        // The hit lands only while the target's curBattle[2] is above zero. Its size is hp times
        // param[2].
        if(targetCtrl.curBattle[2] > 0 ){
		    targetCtrl.beHitImpl(origCtrl, hp * param[2], false);
        }
        destroy();
	}
}
