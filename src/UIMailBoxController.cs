/*
 * Shows the player's mailbox. init stores the owning MailBoxController and requests the mail list,
 * keeping this object inactive behind the waiting indicator until the reply arrives. The reply
 * handler stores the list and calls showMailList. showMailList rebuilds both grids from the sorted
 * list: Type 2 mails go to the second grid and all others to the first. It also sets the red point
 * and the empty labels. When the panel is destroyed, the current list is handed back to
 * MailBoxController.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;

public class UIMailBoxController : UIController
{
	public GameObject mailItem;			//Prefab邮件items
	public Transform gridTrans1;		//Grid1
	public Transform gridTrans2;		//Grid2
	public GameObject emptyLabel1;
	public GameObject emptyLabel2;
	public GameObject redPoint;			//小红点
	public List<DMail> mailList{get;set;}

	private Boolean isInited = false;
	private MailBoxController mailBoxCtrl;
	public override void init (object param)
	{
		mailBoxCtrl = param as MailBoxController;
		getMailList();
	}

	//得到信箱列表数据
	public void getMailList()
	{
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		//向服务器获取该玩家的信箱列表
		HttpRequest request = HttpRequest.createInstance(typeof(MMail));
		request.HandleMessage = new RequestCallback(handleMessage);		
		//生成请求data
		MMail content = (request.RequestData as MMail);
		content.OpType = MMailConstants.GET_MAIL_LIST;
		content.PlayerId = playerProfile.Id_I;
		HttpTransport.Instance.post(request);
		
		
		UIManager.waiting.show();
		// Kept hidden until handleMessage reactivates it with data.
		gameObject.SetActive(false);
	}
	private void handleMessage(IRequest req)
	{
		MMail object1 =MessageUtil.getResponseData(req) as MMail;
		mailList = object1.MailList;
		gameObject.SetActive(true);
		showMailList();
		isInited = true;
		UIManager.waiting.hide();
	}
	//显示小红点
	public void showMailList()
	{
		// DestroyImmediate is required here: a deferred Destroy would not lower childCount and the
		// loop would never end.
		while (gridTrans1.childCount != 0)
		{
		    DestroyImmediate(gridTrans1.GetChild(0).gameObject);
		}
		while (gridTrans2.childCount != 0)
		{
		   	DestroyImmediate(gridTrans2.GetChild(0).gameObject);
		}

		int index1 = 0;
		int index2 = 0;
		bool _redPoint = false;
		// With a null list the red point is left as it was and both empty labels end up shown.
		if(mailList != null)
		{
			sortByTime();
		    foreach (DMail dmail in mailList)
			{
				// Any Type 2 mail both goes to the second grid and turns on the red point.
				if(dmail.Type==2)
				{
					GameObject go = Instantiate(mailItem) as GameObject;
			        LuaUtil.initGameObject(go, gridTrans2,index2.ToString());
					UIMailItemController item = go.GetComponent<UIMailItemController>();
					item.InitItem(dmail);
					item.uiMailCtrl = this;
					index2 ++;
					_redPoint = true;
				}
				else
				{
					GameObject go = Instantiate(mailItem) as GameObject;
			        LuaUtil.initGameObject(go, gridTrans1,index1.ToString());
					UIMailItemController item = go.GetComponent<UIMailItemController>();
					item.InitItem(dmail);
					item.uiMailCtrl = this;
					index1 ++;
				}
			}

			
			
			if (_redPoint == true )
			{
				redPoint.SetActive(true);
			}
			else
			{
				redPoint.SetActive(false);
			}
		}
	

	    gridTrans1.GetComponent<UIGrid>().enabled = true;
		gridTrans1.GetComponent<UIGrid>().Reposition();
		gridTrans2.GetComponent<UIGrid>().Reposition();
	    gridTrans2.GetComponent<UIGrid>().enabled = true;

		// Each empty label is shown only when its grid received no items.
		if(index1>0)
		{
			emptyLabel1.SetActive(false);
		}
		else
		{
			emptyLabel1.SetActive(true);
		}
		
		if(index2>0)
		{
			emptyLabel2.SetActive(false);
		}
		else
		{
			emptyLabel2.SetActive(true);
		}
	}
	
	private void sortByTime()
	{
		mailList.Sort(sortTime);

	}
	
	/// <summary>
	/// Orders unread mail before read mail, then by time ascending. Each time string has '-', ' '
	/// and ':' removed and the remaining digits are compared as a long, so long.Parse throws if any
	/// other character remains.
	/// </summary>
	private int sortTime(DMail left, DMail right)
	{	
		string l_time = left.Time.Replace("-",string.Empty);
		l_time = l_time.Replace(" ",string.Empty);
		l_time = l_time.Replace(":",string.Empty);
		
		string r_time = right.Time.Replace("-",string.Empty);
		r_time = r_time.Replace(" ",string.Empty);
		r_time = r_time.Replace(":",string.Empty);
		int left_read = 0;
		int right_read = 0;
		if(left.HaveRead == true)
		{
			left_read = 1;
		}
		if(right.HaveRead == true)
		{
			right_read= 1;
		}
		if(left_read>right_read)
		{
			return 1;
		}
		else if(left_read<right_read)
		{
			return -1;
		}
		else
		{
			if(long.Parse(l_time)>long.Parse(r_time))
			{
				return 1;
			}
			else if(long.Parse(l_time)<long.Parse(r_time))
			{
				return -1;
			}
			else
			{	
				return 0;
			}
		}
	}
	
	void OnEnable()
	{
		if(!isInited)
		{
			return;
		}
	}

	void OnDestroy()
	{
		// Passes the latest list, possibly null if no reply came, back to the mailbox controller.
		mailBoxCtrl.setMailBoxState(mailList);
	}
}
