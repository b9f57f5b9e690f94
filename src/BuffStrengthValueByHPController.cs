/*
 * Every frame, compares a hero's curBattle[2] with the threshold param[0] using the test Param2: 1
 * is greater than, 2 is less than and 3 is equal to. It adds param[2] to fixedBattle[0] when the
 * test starts to hold and takes it off when the test stops holding. hasChanged keeps the bonus
 * applied at most once. destroy removes it if it is still applied.
 */
using UnityEngine;
using FennoDex.Resource;

//根据英雄当前剩余血量决定佣兵本次出手是否提升spec的attack属性及提升的具体值
public class BuffStrengthValueByHPController : BuffController
{
    private float hp;
    private int condition;
    private float value;
    /// <summary>
    /// This is true while the bonus is in fixedBattle[0], and it tells both Update and destroy
    /// whether there is anything to remove.
    /// </summary>
    private bool hasChanged;
	// Use this for initialization
	void Start () 
	{
        base.Start();
        type = 19;
        float lastTime = duration;
        init(0.0f, lastTime);
        hp = param[0];
        condition = (int)buffSpec.Param2;
        value = param[2];
	}

    public override bool destroy()
    {
        if (base.destroy())
        {
            // This takes the bonus off only if Update applied it, so fixedBattle[0] ends up back
            // at its value before the buff.
            if (targetCtrl is HeroController)
            {
                HeroController hCrl = targetCtrl as HeroController;
                if (hasChanged)
                {
                    hCrl.fixedBattle[0] -= value;
                    hasChanged = false;
                }
            }
            return true;
        }
        return false;
    }


    // Update is called once per frame
    protected void Update()
    {
        base.Update();
        // No changes are made after the buff is destroyed or for targets that are not heroes.
        if (!isDestroy && targetCtrl is HeroController)
        {
            HeroController hCrl = targetCtrl as HeroController;
            //符合条件但未发生改变
            if (condition == 1 && hCrl.curBattle[2] > hp && !hasChanged)
            {
                // For example, with a threshold of 500, condition 2 and a value of 50,
                // curBattle[2] dropping to 400 adds 50. Rising to 600 later removes it.
                hCrl.fixedBattle[0] += value;
                hasChanged = true;
            }
            else if (condition == 2 && hCrl.curBattle[2] < hp && !hasChanged)
            {
                hCrl.fixedBattle[0] += value;
                hasChanged = true;
            }
            else if (condition == 3 && hCrl.curBattle[2] == hp && !hasChanged)
            {
                hCrl.fixedBattle[0] += value;
                hasChanged = true;
            }
            //不符合条件但发生了改变
            else if (condition == 1 && hCrl.curBattle[2] <= hp && hasChanged)
            {
                hCrl.fixedBattle[0] -= value;
                hasChanged = false;
            }
            else if (condition == 2 && hCrl.curBattle[2] >= hp && hasChanged)
            {
                hCrl.fixedBattle[0] -= value;
                hasChanged = false;
            }
            else if (condition == 3 && hCrl.curBattle[2] != hp && hasChanged)
            {
                hCrl.fixedBattle[0] -= value;
                hasChanged = false;
            }
        }
    }
}
