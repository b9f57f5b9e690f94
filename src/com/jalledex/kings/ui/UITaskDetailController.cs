/*
 * Fills the detail popup for one task passed in through transData as a DTask. It looks up the
 * task's spec to get the name, description and requirement texts, and shows or hides the action
 * buttons based on the task state. It then turns the spec's award list into a name-to-count map
 * and creates one award item under gridTrans for each positive count.
 */
namespace com.jalledex.kings.ui
{
	using com.model.bean.game.spec;
	using com.model.thrift.game;
	using FennoDex.Application;
	using FennoDex.Controller;
	using FennoDex.UI;
	using FennoDex.Util;
	using LitJson;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class UITaskDetailController : UIController
	{
		public UILabel taskName;

		public UILabel taskDescription;

		public UILabel wenzi;

		public Transform acceptMission;

		public Transform confirmMission;

		public Transform submitMission;

		public UILabel wanchengLabel;

		public UILabel zongshuLabel;

		public UILabel wenziMidLabel;

		public Transform duihaoTrans;

		public Transform jinduTrans;

		public GameObject awardItem;

		public Transform gridTrans;

		public Transform qianwangButton;

		public DTask taskData
		{
			get;
			set;
		}

		public ITask taskInfo
		{
			get;
			set;
		}

		private void Start()
		{
			base.initBackground();
			this.taskData = (base.transData as DTask);
			string refId = this.taskData.RefId;
			this.taskInfo = FennoDexApplication.getSpecItem<ITask>(refId);
			JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
			this.taskName.text = JsonUtil.getString(jsonData, string.Format("ui.task.name.{0}", this.taskInfo.Id), new object[0]);
			this.taskDescription.text = JsonUtil.getString(jsonData, string.Format("ui.task.description.{0}", this.taskInfo.Id), new object[0]);
			this.wenziMidLabel.text = JsonUtil.getString(jsonData, string.Format("ui.task.requirement.{0}", this.taskInfo.Id), new object[0]);
			// State 2 shows the confirm and go buttons. A spec whose StateName is the literal
			// "null" hides all four buttons instead. The completed state shows only submit, and
			// any other state leaves the buttons as they are in the prefab.
			if (this.taskData.State == 2)
			{
				this.acceptMission.gameObject.SetActive(false);
				this.confirmMission.gameObject.SetActive(true);
				this.submitMission.gameObject.SetActive(false);
				this.qianwangButton.gameObject.SetActive(true);
				if (this.taskInfo.StateName.Equals("null"))
				{
					this.acceptMission.gameObject.SetActive(false);
					this.confirmMission.gameObject.SetActive(false);
					this.submitMission.gameObject.SetActive(false);
					this.qianwangButton.gameObject.SetActive(false);
				}
			}
			else
			{
				if (this.taskData.State == (int)TaskState.COMPELETED)
				{
					this.acceptMission.gameObject.SetActive(false);
					this.confirmMission.gameObject.SetActive(false);
					this.submitMission.gameObject.SetActive(true);
					this.qianwangButton.gameObject.SetActive(false);
				}
			}
			// Award keys are "gold", "diamond", "exp" or the raw item id, mapped to counts. A
			// second award that resolves to the same key makes Dictionary.Add throw.
			IDictionary<string, int> dictionary = new Dictionary<string, int>();
			int num = 0;
			string[] awardList = this.taskInfo.AwardList;
			for (int i = 0; i < awardList.Length; i++)
			{
				string text = awardList[i];
				int num2 = 1;
				string text2 = text;
				// An award written as "idXn" gives count n. For example, "r0X500" gives id "r0"
				// with 500. Without an 'X', the count is 1, and a part after 'X' that is not a
				// number makes int.Parse throw.
				if (text.Contains("X"))
				{
					string[] array = text.Split(new char[]
					{
						'X'
					});
					num2 = int.Parse(array[1]);
					text2 = array[0];
				}
				// Prefixes r0, r1 and kexp become the fixed keys gold, diamond and exp.
				if (text2.StartsWith("r0"))
				{
					dictionary.Add("gold", num2);
				}
				else
				{
					if (text2.StartsWith("r1"))
					{
						dictionary.Add("diamond", num2);
					}
					else
					{
						if (text2.StartsWith("kexp"))
						{
							dictionary.Add("exp", num2);
						}
						else
						{
							// Entries that are null, empty or the literal "null", or that start
							// with the listed resource prefixes, are left out. Any other entry is
							// keyed by its id.
							if (!((text == null) || text.Equals("null") || text.Equals(string.Empty) || text.StartsWith("r1") || text.StartsWith("kexp") || text.StartsWith("hexp") || text.StartsWith("r0") || text.StartsWith("rp") || text.StartsWith("rg") || text.StartsWith("rk")))
							{
								dictionary.Add(text2, num2);
							}
						}
					}
				}
				num++;
			}
			foreach (string current in dictionary.Keys)
			{
				int num3 = dictionary[current];
				// Awards with a count of zero or less get no item.
				if (num3 > 0)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.awardItem) as GameObject;
					LuaUtil.initGameObject(gameObject, this.gridTrans, null);
					UIItemController component = gameObject.GetComponent<UIItemController>();
					Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
					dictionary2.Add("itemName", current);
					dictionary2.Add("itemNum", num3);
					component.InitItem(dictionary2);
				}
			}
		}
	}
}
