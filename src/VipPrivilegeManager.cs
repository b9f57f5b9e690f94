/*
 * Answers VIP privilege questions for the current player. Each read of instance fetches the DVip
 * record from Variables again. It also reloads the IVip spec row keyed by the VIP level as a
 * string, so the getters follow the latest stored level. Most getters return one field of that
 * row; the others combine DVip counters with the player's resources or soul box thresholds.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.UI;

// VIP特权管理
public class VipPrivilegeManager 
{
	private static VipPrivilegeManager _instance;
	private DVip vipDate;
	private IVip vipInfo;

	
    public VipPrivilegeManager()
    {
    }
	
	public static VipPrivilegeManager instance
    {
       	get 
		{ 
			if(_instance == null)
			{
				_instance = new VipPrivilegeManager();
			}
			// Runs on every access; VipLevel 3 looks up spec id "3". Variables must already hold
			// "DVip".
			_instance.getVipInfo();
			
			return _instance;
		}
    }
	
	private void getVipInfo()
	{
		vipDate = FennoDexApplication.Instance.Variables["DVip"] as DVip;
		vipInfo =  FennoDexApplication.getSpecItem<IVip>(vipDate.VipLevel.ToString());		
	}

	//竞技场重置次数判断
	public bool getVipPvpTimesReset()
	{
		DPlayerProfile dplayer = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// Checks run in order; the first one to fail shows its error and returns false.
		if(vipDate.ArenaBuyTimes <= 0)
		{
			UIManager.Instance.popErrorDlg("ui.Pvp.notime");
			return false;
		}
		// Needs at least 20 in CurRes[1]; 19 fails.
		if(dplayer.CurRes[1] - 20 <0)
		{
			UIManager.Instance.popErrorDlg("error.client.vipOperation.diamond is not enough");
			return false;
		}
		return true;
	}
	
	//获得VIP副本收集翻倍
	public float getVipDungeonCollectUp()
	{
		return vipInfo.DungeonAward;
	}
	
	//vip能购买技能点次数
	public int getVipBuySkillPointNum()
	{
		return vipInfo.SkillPointBuyTimes;
	}
	
	//vip商店购买折扣
	public float getVipGoldShopDiscount()
	{
		return vipInfo.GoldShop;
	}

	//vip世界召唤次数
	public int getVipWolrdSummonHeroTime()
	{
		return vipInfo.WorldRecruitTime;
	}

	//vip自动战斗
	public bool getVipAutoBattle()
	{
		int bAutoBattle = vipInfo.AutoBattle;
		// Any non-zero value counts as enabled.
		if(bAutoBattle == 0)
		{
			return false;	
		}
		return true;
	}
	
	//获取vip等级补签天数
	public int getVipSignRemedyDays()
	{
		return vipInfo.SignRemedyDays;
	}
	
	//获取vip权限进行半价召唤
	public int getVipSumonOneHalfRes(int res)
	{
		// Integer halving rounds down, so 15 becomes 7; the cost is unchanged when SummonTimes is
		// 0 or less.
		if(vipDate.SummonTimes > 0)
		{
			res = res / 2;
		}
		return res;
	}
	
	//获取宝箱VIP等级权限
	public int getVipSoulBox(ISoulBox soulBoxInfo)
	{
		// Gives 0, 1 or 2, and the second test overrides the first: level 5 with SeeVipLv 3 and
		// UseVipLv 6 gives 1, and with UseVipLv 4 it gives 2.
		int result = 0;
		if(vipDate.VipLevel >= soulBoxInfo.SeeVipLv)
		{//查看权限
			result = 1;
		}
		if(vipDate.VipLevel >= soulBoxInfo.UseVipLv)
		{//开启权限
			result = 2;
		}
		return result;
	}

}
