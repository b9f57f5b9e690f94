using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using com.model.bean.game.spec;
using UnityEngine;

/// <summary>
/// Bubble effect that attaches its buff to buffTarget when the effect finishes.
/// </summary>
public class SkillEffectBubbleController : SkillEffectController
{
    bool finished;

    public IBuff buffSpec { get; set; }
    public int skillLv { get; set; }
    public RoleController buffTarget { get; set; }

    /// <summary>
    /// Clears the finished flag as well, so a bubble reused from the cache attaches its buff again.
    /// </summary>
    public override void reset()
    {
        base.reset();
        finished = false;
    }

    protected override void handleEffectFinished()
    {
        // The flag makes sure the buff is attached only once, even if the finish callback fires
        // again.
        if (finished)
        {
            return;
        }
        finished = true;
        buffTarget.attachBuff(buffSpec, skillLv, null, true, 1);
    }

}
