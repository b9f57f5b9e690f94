/*
 * Confirms a single hero summon. execute takes an optional SummonHeroDelegate from the event and
 * shows the confirm text. onConfirm tells that delegate to summon without resetting, so confirming
 * needs a delegate to have been passed. Cancel only hides and finishes.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class SummonOneHeroConfirmAction : ConfirmAction
{
    private SummonHeroDelegate summonHeroDelegate;

    public override void execute(IEvent e)
    {
        base.execute(e);
        if (e.Param.ContainsKey("delegate"))
        {
             this.summonHeroDelegate = e.Param["delegate"] as SummonHeroDelegate;
        }
        
        JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.show(JsonUtil.getString(jsonData, "ui.confirm.name.summonOneHero"));
        
    }

    #region implements of ConfirmAction

    protected override void onConfirm()
    {

        //still have pub room, can not reset the crystal
        summonHeroDelegate.isReset = false;
        summonHeroDelegate.confirmSummon();
        this.hide(false);
        this.finish();
    }

    protected override void onCancel()
    {
        this.hide(false);
        this.finish();
    }

    #endregion
}
