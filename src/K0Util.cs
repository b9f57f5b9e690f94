/*
 * Keeps the client's copies of server records in a shared dictionary and merges incoming updates
 * by their Mark: a record replaces the held one with the same Id_I only when its Mark is higher.
 * Records passed to removePlayerData are kept per key, so an older copy that arrives later is
 * dropped. All record access goes through reflection on the Id_I and Mark properties, so any
 * record type that has them works. A keyed update, list update or remove that gets past its checks
 * ends in updateGameSomething, which refreshes Lua sorting and UI icon marks unless isRobot was
 * called. Two static helpers derive totals from the hero and building lists in the application
 * variables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

using Thrift.Protocol;

using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.UI;

using com.model.thrift.global;
using com.model.thrift.game;
using com.model.bean.game.spec;



public class K0Util
{
	/// <summary>
	/// Unity Color components run from 0 to 1, and the three-argument constructor sets alpha to 1.
	/// </summary>
	public static Color WARRIOR_COLOR = new Color(1.0f, 0.47450980392156864f, 0.0f);
	public static Color WIZARD_COLOR = new Color(1.0f, 0.9294117647058824f, 0.0f);
	public static Color PRIEST_COLOR = new Color(0.0f, 1.0f, 0.7098039215686275f);
	
	public static Color ELEMENT_FIRE_COLOR = new Color (1.0f, 0.0f, 0.0f, 1.0f);
	public static Color ELEMENT_ICE_COLOR = new Color (0.0f,0.0f, 1.0f, 1.0f);
	public static Color ELEMENT_NATURE_COLOR = new Color (0.0f,1.0f, 0.0f, 1.0f);
	public static Color ELEMENT_DARK_COLOR = new Color (0.8627451f,0.0f, 255.0f, 1.0f);
	public static Color ELEMENT_LIGHT_COLOR = new Color (1.0f,1.0f, 1.0f, 1.0f);

    public static Color ENOUGH_COLOR = new Color(0.28235294117647058f, 1.0f, 0f);
    public static Color NOT_ENOUGH_COLOR = new Color(1f, 0f, 0f);

	//英雄属性颜色
	public static Color HERO_QUALITY_0_COLOR = new Color(0.8f, 0.8f, 0.8f);//白色
	public static Color HERO_QUALITY_1_COLOR = new Color(0.02745098f, 0.7647059f, 0.99215686f);//蓝色
	public static Color HERO_QUALITY_2_COLOR = new Color(0.9098039f, 0.023529412f, 1f);//紫色
	public static Color HERO_QUALITY_3_COLOR = new Color(1f , 0.5019608f, 0f);//橙色
	public static Color HERO_QUALITY_4_COLOR = new Color(1f, 0f, 0.09019608f);//红色

	/// <summary>
	/// The instance getter creates this on first read and binds it through init(null) to the
	/// application's variables; an object built with new and init(dict) uses its own store.
	/// </summary>
	private static K0Util _instance = null;
	public static K0Util instance
	{
		get 
		{ 
			if(_instance == null)
			{
				_instance = new K0Util();
				_instance.init(null);
			}
			return _instance; 
		}
	}
	
	/// <summary>
	/// A null dictionary selects FennoDexApplication.Instance.Variables. Any other dictionary keeps
	/// this object's records apart from the application's.
	/// </summary>
	public void init(Dictionary<string,object> c)
	{
		if(c == null)
		{
			container = FennoDexApplication.Instance.Variables;
		}
		else
		{
			container = c;
		}
	}
	
	/// <summary>
	/// Set by isRobot. While true, updates still change the stored data, but updateGameSomething
	/// returns before touching Lua or the UI.
	/// </summary>
	private bool robot = false;
	
	public void isRobot()
	{
		robot = true;
	}

	#region updatePlayerData
	
	/// <summary>
	/// Under each key this holds either a List&lt;T&gt; of records (the keyed methods) or a single
	/// record (the type-name overload). It is null until init runs, so every update method needs
	/// init first.
	/// </summary>
	private Dictionary<string , object> container;

	/// <summary>
	/// For each key, the records passed to removePlayerData. An incoming record with the same Id_I
	/// and a Mark no higher than a kept one is treated as stale.
	/// </summary>
	private Dictionary<string ,System.Collections.IList> removedBuildingList = new Dictionary<string, System.Collections.IList>();	
	/// <summary>
	/// Returns the record now held. That is obj when it is stored, the held record when its Mark is
	/// equal or higher, or null when obj is null or older than a removed copy. Example: with Mark 5
	/// held, a Mark 3 update returns the held record unchanged; a Mark 7 update replaces it at the
	/// same index and returns obj.
	/// </summary>
	public object updatePlayerData(string key , object obj)
	{
		if(obj == null)
		{
			return null;
		}
		
		IList removedList = null;
		
		// Id values are compared with Equals, so equal strings, or boxed numbers of the same type,
		// match.
		PropertyInfo idPI = obj.GetType().GetProperty("Id_I");
		
		if(removedBuildingList.TryGetValue(key , out removedList))
		{
			foreach(object temp in removedList)
			{
				if(idPI.GetGetMethod().Invoke(obj, null).Equals(idPI.GetGetMethod().Invoke(temp, null)))
				{
					// The casts to long unbox, so Mark must be declared as long; an int Mark would
					// throw InvalidCastException.
					if((long)obj.GetType().GetProperty("Mark").GetGetMethod().Invoke(temp, null) >=
					   		(long)obj.GetType().GetProperty("Mark").GetGetMethod().Invoke(obj, null))
					{
						// The update is rejected without any refresh, and the removed copy stays
						// in the list.
						return null;
					}
				}
			}
		}
		
		PropertyInfo markPI = obj.GetType().GetProperty("Mark");
		object result = obj;
		
		object list = null;
		
		if(container.TryGetValue(key , out list))
		{
			bool isHave = false;
			IList iList = list as IList;
			for(int i = 0 ; i < iList.Count ; i++)
			{
				object info = iList[i];
				if(idPI.GetGetMethod().Invoke(obj, null).Equals(idPI.GetGetMethod().Invoke(info, null)))
				{
					isHave = true;
					// On a tie the held record wins, so resending the same version changes
					// nothing.
					if((long) markPI.GetGetMethod().Invoke(info , null) >= (long) markPI.GetGetMethod().Invoke(obj , null))
					{
						result = info;
					}
					else
					{
						// Removing and then inserting at i keeps the list order, and the break
						// stops the loop before the changed list is read again.
						iList.Remove(info);
						iList.Insert(i,obj);
					}
					break;
				}
			}
			if(!isHave)
			{
				iList.Add(obj);
			}
		}
		else
		{
			// A List<T> of obj's runtime type is built so that later typed reads of this key, such
			// as the as List<DHero> casts below, succeed.
			Type listType = typeof(List<>);
			Type genericType = listType.MakeGenericType(new Type[]{obj.GetType()});
			IList iList = (IList)Activator.CreateInstance(genericType);
			iList.Add(obj);
			container.Add(key , iList);
		}
		
		updateGameSomething(key);
		
		return result;
	}
	
	
	/// <summary>
	/// Beans as old as or older than a removed copy are first dropped from bList itself, and
	/// removed copies beaten by a newer bean are forgotten. The remaining beans are then merged by
	/// Mark, and the filtered bList is returned.
	/// </summary>
	public System.Collections.IList updatePlayerDataList(string key , System.Collections.IList bList)
	{
		if(bList == null)
		{
			return null;
		}
		
		// bList must be a constructed generic list such as List<T>; its first type argument
		// supplies the Id_I and Mark properties.
		Type beanType = bList.GetType().GetGenericArguments()[0];
		
		PropertyInfo idPI = beanType.GetProperty("Id_I");
		
		IList removedList = null;
		List<object> removedList1 = new List<object>();
		
		if(removedBuildingList.TryGetValue(key , out removedList))
		{
			foreach(object temp in removedList)
			{
				// Looping over an ArrayList copy lets bList.Remove run inside the loop without
				// breaking the enumeration.
				foreach(object b in new ArrayList(bList))
				{
					if(idPI.GetGetMethod().Invoke(temp, null).Equals(idPI.GetGetMethod().Invoke(b, null)))
					{
						if((long)beanType.GetProperty("Mark").GetGetMethod().Invoke(temp, null) >=
						   		(long)beanType.GetProperty("Mark").GetGetMethod().Invoke(b, null))
						{
							bList.Remove(b);
						}
						else
						{
							removedList1.Add(temp);
						}
					}
				}
			}
		}
		// Superseded removed copies are taken out only after both loops, because removing from
		// removedList while it is being enumerated would throw.
		if(removedList1.Count != 0)
		{
			foreach(object r in removedList1)
			{
				removedList.Remove(r);
			}
		}
		
		IList result = bList;
		
		object list = null;
		
		PropertyInfo markPI = beanType.GetProperty("Mark");
		
		if(container.TryGetValue(key , out list))
		{
			IList iList = list as IList;
			foreach(object b in bList)
			{
				bool isHave = false;
				foreach(object info in iList)
				{	
					if(idPI.GetGetMethod().Invoke(info, null).Equals(idPI.GetGetMethod().Invoke(b, null)))
					{
						isHave = true;
						long markL = (long) markPI.GetGetMethod().Invoke(info , null);
						long markR = (long) markPI.GetGetMethod().Invoke(b , null);
						// Unlike the single-record overload, a tie goes to the incoming bean, and
						// the replacement is appended at the end instead of kept in place; the
						// break right after stops enumeration of the changed list. Example: held
						// Mark 4 and incoming Mark 4 means the incoming bean replaces the held
						// one.
						if(markL <= markR)
						{
							iList.Remove(info);
							iList.Add(b);
						}
						break;
					}
				}
				if(!isHave)
				{
					iList.Add(b);
				}
			}	
		}
		else
		{
			// The caller's list object itself becomes the stored list, so later changes through
			// either reference are shared.
			container.Add(key , bList);
		}
		
		updateGameSomething(key);
		
		return result;
	}
	
	/// <summary>
	/// Deletes the first held record with obj's Id_I and remembers obj as a removed copy under key,
	/// even when nothing was held. Later updates carrying a Mark no higher than obj's are then
	/// rejected.
	/// </summary>
	public void removePlayerData(string key , object obj)
	{
		if(obj == null)
		{
			return;
		}
		
		object list = null;
		
		if(container.TryGetValue(key , out list))
		{
			PropertyInfo idPI = obj.GetType().GetProperty("Id_I");
			IList iList = list as IList;
			foreach(object info in iList)
			{
				if(idPI.GetGetMethod().Invoke(info, null).Equals(idPI.GetGetMethod().Invoke(obj, null)))
				{
					iList.Remove(info);
					break;
				}
			}
		}
		
		IList removedList = null;
		
		if(removedBuildingList.TryGetValue(key , out removedList))
		{
			removedList.Add(obj);
		}
		else
		{
			Type listType = typeof(List<>);
			Type genericType = listType.MakeGenericType(new Type[]{obj.GetType()});
			removedList = (IList)Activator.CreateInstance(genericType);
			
			removedBuildingList.Add(key , removedList);
			removedList.Add(obj);
		}
		
		updateGameSomething(key);

	}
	
	/// <summary>
	/// Stores one record per type, keyed by the last dot-separated part of its full type name:
	/// com.model.thrift.game.DPlayerProfile becomes DPlayerProfile. The higher Mark wins and a tie
	/// keeps the held record; removed copies are not consulted and no refresh runs.
	/// </summary>
	public object updatePlayerData(object obj)
	{
		if(obj == null)
		{
			return null;
		}
		
		object result = obj;
		
		object hObj = null;
		
		string fullName = obj.GetType().FullName;
		string[] temp = fullName.Split('.');
		fullName = temp[temp.Length - 1];
		
		PropertyInfo markPI = obj.GetType().GetProperty("Mark");
		long currentMark = (long)markPI.GetGetMethod().Invoke(obj, null);

		if(container.TryGetValue(fullName , out hObj))
		{
			long preMark = (long)markPI.GetGetMethod().Invoke(hObj, null);
			if(preMark >= currentMark)
			{
				result = hObj;
			}
			else
			{
				container[fullName] = obj;
			}
		}
		else
		{
			container.Add(fullName , obj);
		}

		return result;
	}
	
	/// <summary>
	/// Each entry of msg's Extension dictionary is decoded through MessageUtil.getMessageData, and
	/// only DPlayerProfile results are kept. These go to the static instance, not to this object,
	/// so a store set up with its own dictionary does not receive them.
	/// </summary>
	public void checkMessageExtension(TBase msg)
	{
        PropertyInfo pi = msg.GetType().GetProperty("Extension");
        System.Collections.Generic.Dictionary<string, byte[]> extension = pi.GetGetMethod().Invoke(msg, null) as System.Collections.Generic.Dictionary<string, byte[]>;

        if (extension != null)
        {
            foreach (string key in extension.Keys)
            {
                TBase t = MessageUtil.getMessageData(key, extension[key]);
                if (t is DPlayerProfile)
                {
                    DPlayerProfile profile = t as DPlayerProfile;
                    instance.updatePlayerData(profile);
                }
            }
        }
	}
	
	/// <summary>
	/// Only the three hero-related keys rebuild the Lua sort table. The main UI is told about every
	/// key, but only when it exists.
	/// </summary>
	private void updateGameSomething(string key)
	{
		// 只有登陆游戏才需要update

		if(robot)
		{
			return;
		}

		if(key.Equals("HeroList") || key.Equals("HeroBagList") || key.Equals("HeroChipList"))
		{
			LuaUtil.updateSortTable();
		}
		if(UIMainController.Instance != null )
		{
			UIMainController.Instance.updateIconMark(key);
		}
	}
	
	#endregion updatePlayerData

	/// <summary>
	/// Sums the FightForce of every hero whose id fills a StayHero slot in any building, reading
	/// BuildingList and HeroList straight from the application variables. A hero id found in two
	/// slots is counted twice.
	/// </summary>
	public static int getKingFightForce()
	{
		List<DBuilding> blist = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		List<DHero> allheroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		List<DHero> heroList = new List<DHero>();
		
		foreach(DBuilding b in blist)
		{
			Dictionary<int , string> stayHero = b.StayHero;
			foreach(int key in stayHero.Keys)
			{
				string hId = stayHero[key];
				if(hId != null && hId != string.Empty)
				{
					DHero h = LuaUtil.getValueWithIdFromList(allheroList , "Id_I" , hId) as DHero;
					heroList.Add(h);
				}
			}
		}
		int result = 0;
		foreach(DHero h in heroList)
		{
			result += h.FightForce;
		}
		return result;
	}
	
	/// <summary>
	/// Returns six values. Slot 0 is the highest first attribute among heroes times the constant-34
	/// value, slot 1 is the highest second attribute times constant-35, slots 2 and 4 are sums over
	/// all heroes, and slots 3 and 5 start at zero. Kingdom buff i is then added to slot i, so with
	/// no heroes only the buffs remain. Example: first attributes 100 and 80 with constant 2 give
	/// 200.
	/// </summary>
	public static float[] getKingBattleProperty()
	{
		float[] result = new float[6];
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		List<float[]> chineseOrder = new List<float[]>();
		DKingdom world = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		if(heroList.Count == 0)
		{
			for(int i = 0 ; i < result.Length ; i ++)
			{
				result[i] = 0;
			}
			if(world != null && world.BuffList != null)
			{
				for(int i = 0 ; i < world.BuffList.Count ; i ++)
				{
					result[i] += world.BuffList[i];
				}
			}
			return result;
		}
		foreach(DHero h in heroList)
		{
			float[] attri = LuaUtil.getBattleAttribute(h , string.Empty);
			chineseOrder.Add(attri);
		}
		
		// The descending sort puts the largest value at index 0. The list is sorted again by the
		// next column before slot 1 is read.
		chineseOrder.Sort( delegate(float[] left , float[] right){ float l = left[0]; float r = right[0]; return r.CompareTo(l);} );
		IConstant constantHeroCount = FennoDexApplication.getSpecItem<IConstant>("constant-34");
		IConstant constantPrecent = FennoDexApplication.getSpecItem<IConstant>("constant-35");
		result[0] = chineseOrder[0][0] * constantHeroCount.Value;
		
		chineseOrder.Sort( delegate(float[] left , float[] right){ float l = left[1]; float r = right[1]; return r.CompareTo(l);} );
		result[1] = chineseOrder[0][1] * constantPrecent.Value;

		foreach(float[] a in chineseOrder)
		{
			result[2] += a[2];

			result[4] += a[4];
		}
		
		if(world != null && world.BuffList != null)
		{
			for(int i = 0 ; i < world.BuffList.Count ; i ++)
			{
				result[i] += world.BuffList[i];
			}
		}
		
		return result;
	}



}
