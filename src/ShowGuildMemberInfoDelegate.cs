using UnityEngine;
using FennoDex.UI;
using FennoDex.Delegate;

public class ShowGuildMemberInfoDelegate : UIDelegate{
	
	public UIGuildMemberItemController uiRootCtrl;
	
	public void onClick(GameObject obj){
		// Opens the row's member over the members panel; the rank and remove buttons act on that
		// member and give the reply's list to the panel.
		GameObject view = UIManager.Instance.pushUI("Home", "UIGuildMemberInfo");
		UIGuildMemberInfoController info = view.GetComponent<UIGuildMemberInfoController>();
		RaiseRankDelegate raise = info.raiseRank.GetComponent<RaiseRankDelegate>();
		raise.uiRootCtrl = uiRootCtrl.uiRootCtrl;
		raise.member = uiRootCtrl.member;
		ReduceRankDelegate reduce = info.reduceRank.GetComponent<ReduceRankDelegate>();
		reduce.uiRootCtrl = uiRootCtrl.uiRootCtrl;
		reduce.member = uiRootCtrl.member;
		DeleteMemberDelegate delete = info.deleteMember.GetComponent<DeleteMemberDelegate>();
		delete.uiRootCtrl = uiRootCtrl.uiRootCtrl;
		delete.member = uiRootCtrl.member;
		info.init(uiRootCtrl.member);
	}
}
