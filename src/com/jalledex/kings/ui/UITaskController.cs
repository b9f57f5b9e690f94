/*
 * Builds the task list screen each time it is enabled. It drops tasks that have no spec entry,
 * orders the rest, and creates one row per task in one of two grids chosen by the task's Type.
 * Each row is a UITaskIconController that gets its DTask and a back-reference to this controller.
 * The screen also shows two red markers when a completed task exists in either group. Rows made
 * here are destroyed on disable and before each rebuild, so the rows always match the current
 * profile.
 */
namespace com.jalledex.kings.ui
{
	using com.model.bean.game.spec;
	using com.model.thrift.game;
	using FennoDex.Application;
	using FennoDex.Controller;
	using FennoDex.UI;
	using FennoDex.Util;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class UITaskController : UIController
	{
		public GameObject itemPrefab1;

		public GameObject itemPrefab2;

		public Transform gridTrans1;

		public Transform gridTrans2;

		public GameObject viewCamera;

		public DTask[] taskData;

		public GameObject mainTaskRedIcon;

		public GameObject dailyTaskRedIcon;

		private List<GameObject> itemList;

		/// <summary>
		/// Reads the player's task list from the application variables. After filtering, it sets
		/// taskData, builds a row object per task, and repositions both grids so NGUI lays out the
		/// new children.
		/// </summary>
		public void refreshTask()
		{
			List<DTask> taskList = null;
			DPlayerProfile dPlayerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			taskList = dPlayerProfile.TaskList;
			// Filtering comes first because every later step looks up the spec for each RefId.
			taskList = this.inspectTask(taskList);
			int count = taskList.Count;
			this.taskData = new DTask[count];
			this.itemList = new List<GameObject>();
			int num = 2;
			List<DTask> list = new List<DTask>();
			// Two passes over the tasks: the first collects completed ones and the second collects
			// the rest, so each task is added exactly once.
			for (int i = 0; i < num; i++)
			{
				for (int j = 0; j < count; j++)
				{
					if (i == 0 && taskList[j].State == (int)TaskState.COMPELETED)
					{
						list.Add(taskList[j]);
					}
					else
					{
						if (i == 1 && taskList[j].State != (int)TaskState.COMPELETED)
						{
							list.Add(taskList[j]);
						}
					}
				}
			}
			// Ranking then sets the final order, from lowest to highest.
			list.Sort(new Comparison<DTask>(this.ListCamparer));
			for (int k = 1; k <= count; k++)
			{
				this.taskData[k - 1] = list[k - 1];
				string refId = list[k - 1].RefId;
				ITask itemByID = FennoDexApplication.getSpecItem<ITask>(refId);
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				// Types 1 and 2 share the first prefab and grid, and type 3 uses the second. A
				// task of any other type keeps its taskData entry but gets no row.
				if (itemByID.Type == 1)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.itemPrefab1) as GameObject;
					LuaUtil.initGameObject(gameObject, this.gridTrans1, itemByID.Id);
					this.itemList.Add(gameObject);
					UITaskIconController component = gameObject.GetComponent<UITaskIconController>();
					dictionary.Add("taskData", this.taskData[k - 1]);
					component.taskCtrl = this;
					component.init(dictionary);
				}
				else
				{
					if (itemByID.Type == 2)
					{
						GameObject gameObject2 = UnityEngine.Object.Instantiate(this.itemPrefab1) as GameObject;
						LuaUtil.initGameObject(gameObject2, this.gridTrans1, itemByID.Id);
						this.itemList.Add(gameObject2);
						UITaskIconController component2 = gameObject2.GetComponent<UITaskIconController>();
						dictionary.Add("taskData", this.taskData[k - 1]);
						component2.taskCtrl = this;
						component2.init(dictionary);
					}
					else
					{
						if (itemByID.Type == 3)
						{
							GameObject gameObject3 = UnityEngine.Object.Instantiate(this.itemPrefab2) as GameObject;
							LuaUtil.initGameObject(gameObject3, this.gridTrans2, itemByID.Id);
							this.itemList.Add(gameObject3);
							UITaskIconController component3 = gameObject3.GetComponent<UITaskIconController>();
							dictionary.Add("taskData", this.taskData[k - 1]);
							component3.taskCtrl = this;
							component3.init(dictionary);
						}
					}
				}
			}
			// Reposition lays out the rows just added under each grid.
			UIGrid component4 = this.gridTrans1.gameObject.GetComponent<UIGrid>();
			component4.Reposition();
			UIGrid component5 = this.gridTrans2.gameObject.GetComponent<UIGrid>();
			component5.Reposition();
		}

		/// <summary>
		/// Destroys every tracked row immediately, so a rebuild in the same frame does not see the
		/// old children. The list is not cleared here; refreshTask replaces it.
		/// </summary>
		public void destroyItem()
		{
			if (this.itemList != null && this.itemList.Count != 0)
			{
				for (int i = 0; i < this.itemList.Count; i++)
				{
					UnityEngine.Object.DestroyImmediate(this.itemList[i]);
				}
			}
		}

		private void Start()
		{
			base.initBackground();
		}

		/// <summary>
		/// The order matters: old rows are removed before new ones are built, and the red markers
		/// are then worked out from the profile.
		/// </summary>
		private void OnEnable()
		{
			this.destroyItem();
			this.refreshTask();
			this.updateRedIcon();
		}

		/// <summary>
		/// Removes tasks whose RefId has no spec from the list it was given and returns that same
		/// list. Matches are gathered first and removed afterwards, because removing from a List
		/// while enumerating it throws.
		/// </summary>
		private List<DTask> inspectTask(List<DTask> taskList)
		{
			List<DTask>.Enumerator enumerator = taskList.GetEnumerator();
			List<DTask> list = new List<DTask>();
			while (enumerator.MoveNext())
			{
				DTask current = enumerator.Current;
				ITask specItem = FennoDexApplication.getSpecItem<ITask>(current.RefId);
				if (specItem == null)
				{
					list.Add(current);
				}
			}
			using (List<DTask>.Enumerator enumerator2 = list.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					DTask current = enumerator2.Current;
					taskList.Remove(current);
				}
			}
			return taskList;
		}

		private void OnDisable()
		{
			this.destroyItem();
		}

		/// <summary>
		/// Compares by spec Ranking in ascending order, returning -1, 0 or 1.
		/// </summary>
		private int ListCamparer(DTask left, DTask right)
		{
			ITask specItem = FennoDexApplication.getSpecItem<ITask>(left.RefId);
			ITask specItem2 = FennoDexApplication.getSpecItem<ITask>(right.RefId);
			if (specItem.Ranking > specItem2.Ranking)
			{
				return 1;
			}
			if (specItem.Ranking < specItem2.Ranking)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Only lays the grids out again. It does not rebuild or refilter the rows.
		/// </summary>
		public void onRefreshTask()
		{
			UIGrid component = this.gridTrans1.gameObject.GetComponent<UIGrid>();
			component.Reposition();
			UIGrid component2 = this.gridTrans2.gameObject.GetComponent<UIGrid>();
			component2.Reposition();
		}

		/// <summary>
		/// Turns on the main marker if any completed task has Type 1 or 2, and the daily marker if
		/// any completed task has Type 3.
		/// </summary>
		private void updateRedIcon()
		{
			DPlayerProfile dPlayerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			List<DTask> taskList = dPlayerProfile.TaskList;
			bool flag = false;
			bool flag2 = false;
			using (List<DTask>.Enumerator enumerator = taskList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DTask current = enumerator.Current;
					ITask specItem = FennoDexApplication.getSpecItem<ITask>(current.RefId);
					if (!flag && current.State == (int)TaskState.COMPELETED && (specItem.Type == 1 || specItem.Type == 2))
					{
						flag = true;
					}
					if (!flag2 && current.State == (int)TaskState.COMPELETED && specItem.Type == 3)
					{
						flag2 = true;
					}
					// The scan stops early once both markers are known to be on.
					if (flag && flag2)
					{
						break;
					}
				}
			}
			if (flag)
			{
				this.mainTaskRedIcon.SetActive(true);
			}
			else
			{
				this.mainTaskRedIcon.SetActive(false);
			}
			if (flag2)
			{
				this.dailyTaskRedIcon.SetActive(true);
			}
			else
			{
				this.dailyTaskRedIcon.SetActive(false);
			}
		}
	}
}
