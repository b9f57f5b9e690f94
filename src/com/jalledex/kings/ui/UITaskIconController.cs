/*
 * Draws one row of the task list for the DTask handed in through init. It looks up the task spec
 * to fill the name and description labels, shows progress when the spec defines a maximum, and
 * chooses between the go and complete buttons. It then parses the award list the same way as the
 * detail popup and shows up to three award items under awardTrans.
 */
namespace com.jalledex.kings.ui
{
	using com.model.bean.game.spec;
	using com.model.thrift.game;
	using FennoDex.Application;
	using FennoDex.UI;
	using FennoDex.Util;
	using LitJson;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class UITaskIconController : UIController
	{
		public UILabel taskName;

		public UILabel taskDescription;

		public UILabel taskZShu;

		public UILabel taskWCshu;

		public GameObject taskTarget;

		public GameObject buttonGo;

		public GameObject buttonComplete;

		public Transform awardTrans;

		public GameObject awardItem;

		/// <summary>
		/// Set by UITaskController before init, so the row can reach the list that created it.
		/// </summary>
		public UITaskController taskCtrl
		{
			get;
			set;
		}

		public ITask taskInfo
		{
			get;
			private set;
		}

		public DTask taskData
		{
			get;
			private set;
		}

		/// <summary>
		/// Expects a dictionary with a "taskData" DTask. If there is no task, the row is left
		/// unchanged.
		/// </summary>
		public override void init(object param)
		{
			IDictionary<string, object> dictionary = param as IDictionary<string, object>;
			if (dictionary.ContainsKey("taskData"))
			{
				this.taskData = (dictionary["taskData"] as DTask);
			}
			if (this.taskData != null)
			{
				string refId = this.taskData.RefId;
				this.taskInfo = FennoDexApplication.getSpecItem<ITask>(refId);
				JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
				JsonData jsonData2 = FennoDexApplication.Instance.Config["string"] as JsonData;
				this.taskName.text = JsonUtil.getString(jsonData, string.Format("ui.task.name.{0}", this.taskInfo.Id), new object[0]);
				this.taskDescription.text = JsonUtil.getString(jsonData2, string.Format("ui.task.description.{0}", this.taskInfo.Id), new object[0]);
				// A MaxProgress of the literal "null" means the task has no count target, so the
				// progress block is hidden. Otherwise both progress values are shown exactly as
				// stored.
				if (!this.taskInfo.MaxProgress.Equals("null"))
				{
					this.taskTarget.SetActive(true);
					this.taskZShu.text = this.taskInfo.MaxProgress;
					this.taskWCshu.text = this.taskData.Progress;
				}
				else
				{
					this.taskTarget.SetActive(false);
				}
				// Same button rules as the detail popup: state 2 shows go unless StateName is
				// "null", and the completed state shows complete.
				if (this.taskData.State == 2)
				{
					this.buttonGo.SetActive(true);
					this.buttonComplete.SetActive(false);
					if (this.taskInfo.StateName.Equals("null"))
					{
						this.buttonGo.SetActive(false);
						this.buttonComplete.SetActive(false);
					}
				}
				else
				{
					if (this.taskData.State == (int)TaskState.COMPELETED)
					{
						this.buttonGo.SetActive(false);
						this.buttonComplete.SetActive(true);
					}
				}
				// Awards are parsed into a name-to-count map. Fixed keys are gold, diamond and
				// exp, the listed resource prefixes are skipped, and other ids keep their own
				// name. A repeated key makes Add throw.
				IDictionary<string, int> dictionary2 = new Dictionary<string, int>();
				int num = 0;
				string[] awardList = this.taskInfo.AwardList;
				for (int i = 0; i < awardList.Length; i++)
				{
					string text = awardList[i];
					int num2 = 1;
					string text2 = text;
					if (text.Contains("X"))
					{
						string[] array = text.Split(new char[]
						{
							'X'
						});
						num2 = int.Parse(array[1]);
						text2 = array[0];
					}
					if (text2.StartsWith("r0"))
					{
						dictionary2.Add("gold", num2);
					}
					else
					{
						if (text2.StartsWith("r1"))
						{
							dictionary2.Add("diamond", num2);
						}
						else
						{
							if (text2.StartsWith("kexp"))
							{
								dictionary2.Add("exp", num2);
							}
							else
							{
								if (!((text == null) || text.Equals("null") || text.Equals(string.Empty) || text.StartsWith("r1") || text.StartsWith("kexp") || text.StartsWith("hexp") || text.StartsWith("r0") || text.StartsWith("rp") || text.StartsWith("rg") || text.StartsWith("rk")))
								{
									dictionary2.Add(text2, num2);
								}
							}
						}
					}
					num++;
				}
				int num3 = 0;
				foreach (string current in dictionary2.Keys)
				{
					int num4 = dictionary2[current];
					// num3 counts only the items created, so the loop stops after the third shown
					// award. Entries with non-positive counts are skipped without using up a slot.
					if (num3 > 2)
					{
						break;
					}
					if (num4 > 0)
					{
						GameObject gameObject = UnityEngine.Object.Instantiate(this.awardItem) as GameObject;
						LuaUtil.initGameObject(gameObject, this.awardTrans, null);
						UIItemController component = gameObject.GetComponent<UIItemController>();
						Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
						dictionary3.Add("itemName", current);
						dictionary3.Add("itemNum", num4);
						component.InitItem(dictionary3);
						num3++;
					}
				}
			}
		}
	}
}
