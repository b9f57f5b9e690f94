/*
 * Applies a periodic HP effect. Start may attach a prefab effect to a named part of the target's
 * avatar, then calls init with rate param[1] over duration. Each handleRate hits the target for
 * param[0] as a skill attack. For the part ae-10, heroBackFire also spawns a fire object each time
 * the avatar has moved far enough.
 */
using UnityEngine;
using FennoDex.Resource;
using FennoDex.StateMachine;
using FennoDex.Util;

/**
* 每秒HP值效果(持续类)
*/
public class BuffHpValueController : BuffController
{
    /// <summary>
    /// This is the position where the last fire object was spawned, and the distance in
    /// heroBackFire is measured from it.
    /// </summary>
    private Vector3 starPos;
    /// <summary>
    /// The me-21 prefab is loaded only when the effect part is ae-10. It stays null otherwise,
    /// which turns off the spawning in heroBackFire.
    /// </summary>
    private Object fireObj;
    /// <summary>
    /// Starts at 1 and goes up by one for each fire object spawned.
    /// </summary>
    private int n = 1;
    // Use this for initialization
    void Start()
    {
        type = 2;
        string[] effect = buffSpec.AnimEffect;
        string effName = effect[0];
        // The literal string "null" in AnimEffect[0] means no visual effect. AnimEffect[1] names
        // the avatar part the effect attaches to.
        if(!effName.Equals("null")){
            string partName = effect[1];
            effectPrefab = ResourceManager.Instance.loadFromBundle(effName, effName + ".prefab");
            GameObject effInstance = Object.Instantiate(effectPrefab) as GameObject;
            LuaUtil.initGameObject(effInstance, targetCtrl.avatorCtrl.getComponent(partName).transform, effName);
            //炎魔队长特殊处理受击点
            if(partName.Equals("ae-10"))
            {
                fireObj = ResourceManager.Instance.loadFromBundle("me-21", "me-21.prefab"); 
                starPos = targetCtrl.transform.position;
            }
            SkillEffectController effCtrl = effInstance.GetComponent<SkillEffectController>();
            effCtrl.play(targetCtrl.isRight);
            obj = effInstance;
        }
        float lastTime = duration;
        float rate = param[1];
        init(rate, lastTime);
    }

    protected override void handleRate()
    {
        float hurt = param[0];
        // isBuff is set before beHit so that the hit is flagged as coming from a buff.
        targetCtrl.isBuff = true;
        targetCtrl.beHit(origCtrl, hurt, false, AttackType.SKILL_ATTACK);
    }

    //炎魔队长特殊效果
    protected override void heroBackFire()
    {
        Vector3 dis = targetCtrl.avatorCtrl.transform.position - starPos;
        // Only x and y count toward the distance. A move of (60, 80) gives 100, which is over 80
        // and spawns fire, and the spawn point is then reset.
        float x = Mathf.Sqrt(dis.x * dis.x + dis.y * dis.y);
        if (x > 80 && fireObj != null)
        {
            BattlePVEController battlePve = targetCtrl.ctrlRoot as BattlePVEController;
            GameObject fireInstance = Object.Instantiate(fireObj) as GameObject;
            LuaUtil.initGameObject(fireInstance, battlePve.fireAnchor, null);
            fireInstance.transform.position = targetCtrl.avatorCtrl.transform.position;
            n++;
            starPos = targetCtrl.avatorCtrl.transform.position;
        }
    }
}
