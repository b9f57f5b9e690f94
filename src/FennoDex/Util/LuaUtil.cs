/*
 * A static bridge of helpers for Lua scripts: it builds CLR and Unity values, reads and writes
 * properties by dotted path, and wraps input, transforms, time and list or dictionary access. It
 * also holds game rules that read spec tables through FennoDexApplication.getSpecItem and player
 * data from FennoDexApplication.Instance.Variables. These rules cover awakened skills, hero
 * attributes, skill prices, bag counts, drop icons, keyword masking and sorted hero lists.
 * Awakened skill lists are index-aligned with DHero.AwakenSkillOpenLv, and the attribute methods
 * rely on that when they read a skill's open level. updateSortTable writes derived lists back into
 * Variables and uses needUpdateSortTable to record whether a rebuild is still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Action;
using FennoDex;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.UI;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.bean;
using com.model.bean.game;
using LitJson;

namespace FennoDex.Util
{
    public class LuaUtil
    {
        public LuaUtil()
        {

        }

        /// <summary>
        /// Set to true when updateSortTable returns early because hero, bag, chip or spec data is
        /// not loaded yet, and reset to false after a full rebuild, so callers can see that a
        /// rebuild is still pending.
        /// </summary>
        public static bool needUpdateSortTable = false;

        /// <summary>
        /// Exposes Unity's frame time to Lua, which cannot read the Time class directly.
        /// </summary>
        public static float getDeltaTime()
        {
            return Time.deltaTime;
        }

        /// <summary>
        /// 返回可觉醒的主动技能列表 string[]  空的话 为string[0]
        /// </summary>
        public static string[] getAwakenOpenList(DHero heroData)
        {
            // The spec's CycleSkill array supplies the skill ids, and the length of
            // AwakenSkillOpenLv decides how many of them are open; for example, two open levels
            // return the first two CycleSkill entries.
            IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
            if (null == heroData.AwakenSkillOpenLv)
            {
                return new string[0];
            }
            // The result keeps the same index order as AwakenSkillOpenLv, so entry j pairs with
            // open level AwakenSkillOpenLv[j].
            string[] awakenOpenList = new string[heroData.AwakenSkillOpenLv.Count];
            for (int j = 0; j < heroData.AwakenSkillOpenLv.Count; j++)
            {
                awakenOpenList[j] = heroSpec.CycleSkill[j];
            }
            return awakenOpenList;
        }

        public static string[] getAwakenPassiveOpenList(DHero heroData)
        {
            IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
            if (null == heroData.AwakenSkillOpenLv)
            {
                return new string[0];
            }
            // The array is as long as the open-skill list, and slots whose skill is not of the
            // passive kind stay null. This keeps index j aligned with AwakenSkillOpenLv[j], which
            // getBattleAttribute and getExtendAttribute use to look up each skill's open level.
            string[] passiveOpenList = new string[heroData.AwakenSkillOpenLv.Count];
            for (int j = 0; j < heroData.AwakenSkillOpenLv.Count; j++)
            {
                ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(heroSpec.CycleSkill[j]);
                //被动类型
                if (null == skillSpec)
                {//不存在技能
                    continue;
                }
                if (3 == skillSpec.IsActive)
                {
                    passiveOpenList[j] = heroSpec.CycleSkill[j];
                }
            }
            return passiveOpenList;
        }

        public static string releaseAwakenSkill(DHero heroData)
        {
            // Random.Range with float bounds can return either bound, so n <= 0.80 gives roughly
            // an 80% chance of trying to fire an awakened skill at all.
            float n = UnityEngine.Random.Range(0f, 1f);
            string releaseTcleSkillRefId = String.Empty;
            if (n <= 0.80f)
            {
                // Collects only the open awakened skills whose spec exists and whose IsActive is
                // 2; a missing spec is skipped.
                List<string> awakenSkillOpenLvList = new List<string>();
                for (int j = 0; j < getAwakenOpenList(heroData).Length; j++)
                {
                    ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(getAwakenOpenList(heroData)[j]);
                    //技能类型为2 就是主动技能
                    if (null == skillSpec)
                    {//不存在技能
                        continue;
                    }
                    if (2 == skillSpec.IsActive)
                    {
                        awakenSkillOpenLvList.Add(getAwakenOpenList(heroData)[j]);
                    }
                }
                // With no eligible skill, or when the roll is above 0.80, the result stays
                // String.Empty, so callers should treat an empty string as no skill this time.
                if (awakenSkillOpenLvList.Count != 0)
                {
                    // The int overload of Random.Range excludes its upper bound, so every index
                    // from 0 to Count - 1 is equally likely.
                    int m = UnityEngine.Random.Range(0, awakenSkillOpenLvList.Count);
                    releaseTcleSkillRefId = awakenSkillOpenLvList[m];
                }
            }
            return releaseTcleSkillRefId;
        }
        /// <summary>
        /// Reads the price row keyed by the skill level as text (level 5 reads row "5"). Type 0
        /// picks the passive price, 1 the active price and 2 the awakened active price; any other
        /// value picks the awakened passive price.
        /// </summary>
        public static long skillUpNeedGold(int skillLv, int type)
        {
            long skillUPNeedMoney = 0;
            ISkillUpPrice skillInfo = FennoDexApplication.getSpecItem<ISkillUpPrice>(skillLv.ToString());
            if (0 == type)
            {
                skillUPNeedMoney = skillInfo.PassiveSkill;
            }
            else if (1 == type)
            {
                skillUPNeedMoney = skillInfo.ActiveSkill;
            }
            else if (2 == type)
            {
                skillUPNeedMoney = skillInfo.AwakenActiveSkill;
            }
            else
            {
                skillUPNeedMoney = skillInfo.AwakenPassiveSkill;
            }
            return skillUPNeedMoney;
        }

        /// <summary>
        /// Follows a dot-separated property path and returns the last value read. For example,
        /// "Spec.Quality" reads obj.Spec and then Quality on that result.
        /// </summary>
        public static object getAttribute(object obj, string attName)
        {
            if (null == obj)
            {
                Logger.e("getAttribute : " + attName + " but the obj is null.");
            }
            // Each segment is looked up on the runtime type of the current value, so a path can
            // pass through values whose declared type is object.
            string[] names = attName.Split('.');
            object temp = obj;
            object value = null;
            foreach (string name in names)
            {
                PropertyInfo propertyInfo = temp.GetType().GetProperty(name);
                if (null == propertyInfo)
                {
                    Logger.e("getAttribute : " + attName + " but the PropertyInfo : " + name + " is null.");
                }
                if (null == propertyInfo.GetGetMethod())
                {
                    Logger.e("getAttribute : " + attName + " but the GetGetMethod : " + name + " is null.");
                }
                value = propertyInfo.GetGetMethod().Invoke(temp, null);
                temp = value;
            }

            return value;
        }
        /// <summary>
        /// Keys have the form "&lt;id&gt;X&lt;count&gt;", and the part after the first 'X' becomes
        /// the label; for example, "r0X5" splits into "r0" and "5" and shows the label "X5".
        /// </summary>
        public static void dungeonDropIcon(DungeonController ctrl, String key, Transform trans)
        {
            // The checks are separate if statements rather than else-if, so a key that contains
            // more than one of these substrings creates one icon per match.
            if (key.Contains("gem"))
            {
                string[] tmp = key.Split('X');
                IGem gemSpec = FennoDexApplication.getSpecItem<IGem>(tmp[0]);
                ctrl.creatCoin(gemSpec.Icon, "X" + tmp[1], trans);
            }
            if (key.Contains("medica"))
            {
                string[] tmp = key.Split('X');
                IMedica Medica = FennoDexApplication.getSpecItem<IMedica>(tmp[0]);
                ctrl.creatCoin(Medica.Icon, "X" + tmp[1], trans);
            }
            if (key.Contains("prop"))
            {
                string[] tmp = key.Split('X');
                IProp propSpec = FennoDexApplication.getSpecItem<IProp>(tmp[0]);
                ctrl.creatCoin(propSpec.Icon, "X" + tmp[1], trans);
                Debug.Log("prop" + propSpec.Icon + tmp[1]);
            }
            if (key.Contains("r0X"))
            {
                string[] tmp = key.Split('X');
                ctrl.creatCoin("jinbi", "X" + tmp[1], trans);
            }

            if (key.Contains("r1X"))
            {
                string[] tmp = key.Split('X');
                ctrl.creatCoin("zuanshi", "X" + tmp[1], trans);
            }
            if (key.Contains("kexpX"))
            {
                string[] tmp = key.Split('X');
                ctrl.creatCoin("guowangwangguan", "X" + tmp[1], trans);
            }
            if (key.Contains("hexpX"))
            {
                string[] tmp = key.Split('X');
                ctrl.creatCoin("Exp", "X" + tmp[1], trans);
            }
            // For hero chip keys, the whole key, count suffix included, is passed as the icon name
            // instead of a spec's Icon.
            if (key.Contains("c-hero"))
            {
                string[] tmp = key.Split('X');
                ctrl.creatCoin(key, "X" + tmp[1], trans);
            }

        }

        /// <summary>
        /// Sets a property at the end of a dotted path. Every segment except the last is read to
        /// reach the owner object, and the last segment is the property being set.
        /// </summary>
        public static void setAttribute(object obj, string attName, object value)
        {
            if (null == value)
            {
                Logger.e("setAttribute : " + attName + " but the value is null.");
            }
            if (null == obj)
            {
                Logger.e("setAttribute : " + attName + " but the obj is null.");
            }
            // For example, "Info.Level" with value "12" reads obj.Info and then sets Level;
            // because Level is an int, the text is parsed first.
            string[] names = attName.Split('.');
            object temp = obj;
            for (int i = 0; i < names.Length - 1; i++)
            {
                PropertyInfo propertyInfo = temp.GetType().GetProperty(names[i]);
                temp = propertyInfo.GetGetMethod().Invoke(temp, null);
            }

            PropertyInfo valueInfo = temp.GetType().GetProperty(names[names.Length - 1]);
            if (null != value)
            {
                try
                {
                    // Lua numbers and strings can reach here as any boxed type, so numeric and
                    // bool targets are converted by parsing value.ToString(). Any other type is
                    // passed as-is and must already match the property's type.
                    if (valueInfo.PropertyType.Equals(typeof(float)))
                    {
                        float fvalue = float.Parse(value.ToString());
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { fvalue });
                    }
                    else if (valueInfo.PropertyType.Equals(typeof(double)))
                    {
                        double fvalue = double.Parse(value.ToString());
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { fvalue });
                    }
                    else if (valueInfo.PropertyType.Equals(typeof(int)))
                    {
                        int ivalue = int.Parse(value.ToString());
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { ivalue });
                    }
                    else if (valueInfo.PropertyType.Equals(typeof(bool)))
                    {
                        bool bvalue = bool.Parse(value.ToString());
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { bvalue });
                    }
                    else if (valueInfo.PropertyType.Equals(typeof(long)))
                    {
                        long lvalue = long.Parse(value.ToString());
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { lvalue });
                    }
                    else
                    {
                        valueInfo.GetSetMethod().Invoke(temp, new object[] { value });
                    }
                }
                catch (Exception)
                {
                    Logger.e("set " + attName + " failed, the value is " + value.ToString());
                }

            }
            else
            {

                valueInfo.GetSetMethod().Invoke(temp, new object[] { value });

            }

        }

        /// <summary>
        /// Builds a Game.PopUI event for the Global bundle. The id's prefix and kind choose the
        /// detail window and its parameters, and type is passed on as the reason or open type.
        /// </summary>
        public static void openShopDetail(String awardId, GameObject root, String type)
        {
            Debug.Log(awardId);
            GameEvent popEvent = LuaUtil.createGameEvent("Game.PopUI");
            popEvent.Param.Add("bundleName", "Global");
            Dictionary<String, object> eventParam = new Dictionary<String, object>();
            // Chip ids both start with "c-" and contain "equip" or "hero", so the chip test has to
            // come before the plain equip test. The prefix is removed before the spec lookup.
            if (awardId.Contains("c-"))
            {
                if (awardId.Contains("equip"))
                {
                    awardId = awardId.Replace("c-", string.Empty);
                    IEquip spec = FennoDexApplication.getSpecItem<IEquip>(awardId);
                    popEvent.Param.Add("uiName", "UIBackpackDetail-equip");
                    eventParam.Add("spec", spec);
                    eventParam.Add("reason", type);
                    popEvent.Param.Add("param", eventParam);
                }
                else if (awardId.Contains("hero"))
                {
                    awardId = awardId.Replace("c-", string.Empty);
                    IHero spec = FennoDexApplication.getSpecItem<IHero>(awardId);
                    popEvent.Param.Add("uiName", "UIBackpackDetail-hero");
                    eventParam.Add("spec", spec);
                    eventParam.Add("reason", type);
                    popEvent.Param.Add("param", eventParam);
                }
            }
            else if (awardId.Contains("equip"))
            {
                IEquip spec = FennoDexApplication.getSpecItem<IEquip>(awardId);
                // A plain equipment id that matches an item the player already owns shows the
                // "ui.King.buySame" error and returns without pushing any event.
                List<DEquip> dEquipArr = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;
                foreach (DEquip dEquip in dEquipArr)
                {
                    if (dEquip.RefId == spec.Id)
                    {
                        UIManager.Instance.popErrorDlg("ui.King.buySame");
                        return;
                    }
                }
                popEvent.Param.Add("uiName", "UIKingDetailInfo-1");
                eventParam.Add("equipInfo", spec);
                eventParam.Add("openType", type);
                popEvent.Param.Add("param", eventParam);
            }
            else if (awardId.Contains("gem"))
            {
                IGem spec = FennoDexApplication.getSpecItem<IGem>(awardId);
                popEvent.Param.Add("uiName", "UIBackpackDetail-1");
                eventParam.Add("spec", spec);
                eventParam.Add("reason", type);
                popEvent.Param.Add("param", eventParam);
            }
            else if (awardId.Contains("medica"))
            {
                IMedica spec = FennoDexApplication.getSpecItem<IMedica>(awardId);
                popEvent.Param.Add("uiName", "UIBackpackDetail-medica");
                eventParam.Add("spec", spec);
                eventParam.Add("reason", type);
                popEvent.Param.Add("param", eventParam);
            }
            else if (awardId.Contains("prop"))
            {
                IProp spec = FennoDexApplication.getSpecItem<IProp>(awardId);
                popEvent.Param.Add("uiName", "UIBackpackDetail-2");
                eventParam.Add("spec", spec);
                eventParam.Add("reason", type);
                popEvent.Param.Add("param", eventParam);
            }
            // When the id matches none of these kinds, the event is still pushed, but it carries
            // only bundleName.
            EventManager.Instance.pushEvent(popEvent, root);
        }

        public static object createObject(string typeName)
        {
            // typeName is resolved with Type.GetType, so types outside the calling assembly and
            // mscorlib need an assembly-qualified name. The type must have a public parameterless
            // constructor.
            return Activator.CreateInstance(Type.GetType(typeName));
        }

        public static GameEvent createGameEvent(string eveName)
        {
            return new GameEvent(eveName);

        }

        public static FrameworkEvent createFrameworkEvent(string eveName)
        {
            return new FrameworkEvent(eveName);
        }

        /// <summary>
        /// A null event is ignored, so Lua can pass the result of a failed lookup without checking
        /// it first.
        /// </summary>
        public static void setGameEventParam(GameEvent e, string key, object value)
        {
            if (null == e)
            {
                return;
            }
            e.Param.Add(key, value);

        }

        /// <summary>
        /// The names "string", "int", "float", "double" and "long" map straight to typed lists. Any
        /// other name is resolved as a type, and List&lt;T&gt; of that type is built by reflection.
        /// </summary>
        public static IList createList(string typeName)
        {
            IList obj = null;
            if (typeName.Equals("string"))
            {
                obj = new List<string>();
            }
            else if (typeName.Equals("int"))
            {
                obj = new List<int>();
            }
            else if (typeName.Equals("float"))
            {
                obj = new List<float>();
            }
            else if (typeName.Equals("double"))
            {
                obj = new List<double>();
            }
            else if (typeName.Equals("long"))
            {
                obj = new List<long>();
            }
            else
            {
                Type instanceType;
                // Type.GetType without an assembly name only searches the calling assembly and
                // mscorlib, so names that mention UnityEngine get the ", UnityEngine" assembly
                // suffix.
                if (typeName.Contains("UnityEngine"))
                {
                    instanceType = Type.GetType(typeName + ", UnityEngine");
                }
                else
                {
                    instanceType = Type.GetType(typeName);
                }
                Type constructedListType = typeof(List<>).MakeGenericType(instanceType);
                obj = Activator.CreateInstance(constructedListType) as IList;

            }
            return obj;

        }

        /// <summary>
        /// Works like createList, but builds a dictionary whose keys are always string and whose
        /// value type comes from typeName.
        /// </summary>
        public static IDictionary createDictionary(string typeName)
        {
            IDictionary obj = null;
            if (typeName.Equals("string"))
            {
                obj = new Dictionary<string, string>();
            }
            else if (typeName.Equals("int"))
            {
                obj = new Dictionary<string, int>();
            }
            else if (typeName.Equals("float"))
            {
                obj = new Dictionary<string, float>();
            }
            else if (typeName.Equals("double"))
            {
                obj = new Dictionary<string, double>();
            }
            else if (typeName.Equals("long"))
            {
                obj = new Dictionary<string, long>();
            }
            else
            {
                Type instanceType;
                if (typeName.Contains("UnityEngine"))
                {
                    instanceType = Type.GetType(typeName + ", UnityEngine");
                }
                else
                {
                    instanceType = Type.GetType(typeName);
                }
                Type constructedListType = typeof(Dictionary<,>).MakeGenericType(typeof(string), instanceType);
                obj = Activator.CreateInstance(constructedListType) as IDictionary;

            }
            return obj;
        }

        /// <summary>
        /// Walks the list by enumeration rather than the indexer and returns null for a negative or
        /// out-of-range index; the cost grows with the index.
        /// </summary>
        public static object getValueWithIndexFromList(IList list, int index)
        {
            int _index = 0;
            foreach (object obj in list)
            {

                if (_index == index)
                {
                    return obj;
                }
                _index++;

            }
            return null;
        }

        /// <summary>
        /// Returns the first element whose idField property, read as a string, equals id, or null
        /// if none matches or the list is empty.
        /// </summary>
        public static object getValueWithIdFromList(IList list, string idField, string id)
        {
            PropertyInfo propertyInfo = null;
            foreach (object obj in list)
            {
                // The PropertyInfo is resolved once from the first element and reused for the
                // rest, so all elements are expected to share that property.
                if (null == propertyInfo)
                {
                    propertyInfo = obj.GetType().GetProperty(idField);
                }
                if (null == propertyInfo)
                {
                    Logger.e("getValueWithIdFromList : " + id + " but the PropertyInfo : " + idField + " is null.");
                }
                if (null == propertyInfo.GetGetMethod())
                {
                    Logger.e("getValueWithIdFromList : " + id + " but the GetGetMethod : " + idField + " is null.");
                }
                // The "as string" cast means the id property must be of type string for a match to
                // be found.
                string _id = propertyInfo.GetGetMethod().Invoke(obj, null) as string;
                if (_id.Equals(id))
                {
                    return obj;
                }

            }
            return null;
        }

        /// <summary>
        /// Array.GetValue takes its indices as arguments, so Lua can read arrays of any element
        /// type; this overload is for one-dimensional arrays.
        /// </summary>
        public static object getValueWithIndexFromArray(Array list, int index)
        {
            return list.GetValue(index);
        }

        /// <summary>
        /// The two-index overload reads a two-dimensional array, with index0 as the first
        /// dimension.
        /// </summary>
        public static object getValueWithIndexFromArray(Array list, int index0, int index1)
        {
            return list.GetValue(index0, index1);
        }

        /// <summary>
        /// Formats the milliseconds left until finishedTime, measured against the global clock, as
        /// HH:MM:SS. For example, 3,723,000 ms gives 01:02:03.
        /// </summary>
        public static string getTimeString(long finishedTime)
        {
            long dif = finishedTime - FennoDexApplication.Instance.getGlobalTime();

            // A time already past is clamped to zero and shows 00:00:00.
            dif = (dif < 0) ? 0 : dif;

            // The {0:00} format sets a minimum of two digits, so 100 hours or more prints three or
            // more hour digits.
            return string.Format("{0:00}:{1:00}:{2:00}", dif / 3600000, (dif % 3600000) / 60000, (dif % 3600000 % 60000) / 1000);
        }
        /// <summary>
        /// Returns the whole days left in [0] and a rounded-up hour count in [1]. The hours come
        /// from only the first decimal digit of the fractional day.
        /// </summary>
        public static long[] getTimeDayToHourString(long finishedTime)
        {
            long[] day_hour = new long[2];
            long dif = finishedTime - FennoDexApplication.Instance.getGlobalTime();
            dif = (dif < 0) ? 0 : dif;
            // Worked example: 129,600,000 ms is 1.5 days. The text "1.5" gives "0.5", so [0] is 1
            // and [1] is ceiling(0.5 * 24) = 12.
            float day = dif / (1000f * 60 * 60 * 24);
            // The invariant culture makes sure the decimal separator is '.' in both the Split here
            // and the float.Parse below.
            string[] dayParts = day.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
            string dHour = "0." + (dayParts.Length > 1 ? dayParts[1].Substring(0, 1) : "0");
            day_hour[0] = dif / (1000 * 60 * 60 * 24);
            day_hour[1] = (long)Math.Ceiling(float.Parse(dHour, System.Globalization.CultureInfo.InvariantCulture) * 24);
            return day_hour;
        }

        public static int getTweenGroup(UITweener tweener)
        {
            return tweener.tweenGroup;
        }

        /// <summary>
        /// Copies the keys into a new list, so Lua can go through them while the dictionary
        /// changes.
        /// </summary>
        public static IList getKeysInDictionary(Dictionary<string, object> dic)
        {
            return new List<string>(dic.Keys);
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, so repeated calls never hit a
        /// duplicate-key error. A null dictionary is ignored.
        /// </summary>
        public static void setValueWithStringKeyToDictionary(IDictionary dic, string key, object value)
        {
            if (dic != null)
            {
                if (dic.Contains(key))
                {
                    dic[key] = value;
                }
                else
                {
                    dic.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Generic version for non-string keys; the key is boxed to object for the non-generic
        /// IDictionary.
        /// </summary>
        public static void setValueWithKeyToDictionary<T>(IDictionary dic, T key, object value)
        {
            if (dic != null)
            {
                if (dic.Contains(key))
                {
                    dic[key] = value;
                }
                else
                {
                    dic.Add(key, value);
                }
            }
        }

        /// <summary>
        /// True only in the macOS or Windows editor, and false in players on any platform.
        /// </summary>
        public static bool isEditor()
        {
            return UnityEngine.Application.platform == RuntimePlatform.OSXEditor || RuntimePlatform.WindowsEditor == UnityEngine.Application.platform;
        }

        public static int getTouchCount()
        {
            return Input.touchCount;
        }

        /// <summary>
        /// Casts a ray from the current mouse position through the given camera. hit is filled only
        /// when the ray strikes a collider.
        /// </summary>
        public static bool cameraRaycast(Camera uiCamera, out RaycastHit hit)
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                 
                return true;
            }
            return false;
        }

        public static Vector3 getMousePosition()
        {
            return Input.mousePosition;
        }

        public static Rect createRect(float l, float t, float w, float h)
        {
            return new Rect(l, t, w, h);
        }

        public static Vector3 createVector3(float x, float y, float z)
        {
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// The three values are Euler angles in degrees, applied through the eulerAngles setter.
        /// </summary>
        public static Quaternion createQuaternion(float x, float y, float z)
        {
            Quaternion qua = new Quaternion();
            qua.eulerAngles = new Vector3(x, y, z);
            return qua;
        }

        /// <summary>
        /// Returns the squared distance between the points, which avoids a square root when only
        /// comparing distances.
        /// </summary>
        public static float getSqrMagnitude(Vector3 a, Vector3 b)
        {
            return (a - b).sqrMagnitude;
        }

        /// <summary>
        /// Returns the unit direction from orig toward target, or a zero vector when the points are
        /// equal.
        /// </summary>
        public static Vector3 getNormalized(Vector3 orig, Vector3 target)
        {
            return (target - orig).normalized;
        }

        public static Color createColor(float r, float g, float b, float a)
        {
            return new Color(r, g, b, a);
        }

        /// <summary>
        /// Builds the three-double list form of a vector, in x, y, z order, used for Thrift data.
        /// </summary>
        public static List<double> createThriftVector3(double x, double y, double z)
        {
            return new List<double> { x, y, z };
        }


        public static List<double> transferVector3ToList(Vector3 vec)
        {
            return new List<double> { vec.x, vec.y, vec.z };
        }

        /// <summary>
        /// Sorts heroes by ascending spec Quality. It looks up both specs on every comparison.
        /// </summary>
        private static System.Comparison<DHero> HEROSORT1 =
            new System.Comparison<DHero>(
            (DHero l, DHero r) =>
            {
                return FennoDexApplication.getSpecItem<IHero>(l.RefId).Quality.CompareTo(FennoDexApplication.getSpecItem<IHero>(r.RefId).Quality);
            }
            );

        /// <summary>
        /// Sorts hero chips by the Quality of the hero spec that shares the chip's RefId.
        /// </summary>
        private static System.Comparison<DChip> HEROCHIPSORT1 = new System.Comparison<DChip>(
     (DChip l, DChip r) =>
     {
         return FennoDexApplication.getSpecItem<IHero>(l.RefId).Quality.CompareTo(FennoDexApplication.getSpecItem<IHero>(r.RefId).Quality);
     }
     );

        /// <summary>
        /// Parents obj, takes the parent's layer, resets the local position, rotation and scale,
        /// and optionally renames it. The reset happens after reparenting so the object sits
        /// exactly at the parent's origin.
        /// </summary>
        public static void initGameObject(GameObject obj, Transform parent, string name = null)
        {
            if (parent != null)
            {
                obj.transform.parent = parent;
                obj.layer = parent.gameObject.layer;
            }
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;

            if (null != name)
            {
                obj.name = name;
            }

            // Under a parent whose name starts with "ae-" and that is turned about 180 degrees
            // around world Y, the whole subtree's local Z positions are mirrored by convertZ.
            if (parent != null && parent.gameObject.name.StartsWith("ae-"))
            {
                float parentY = parent.rotation.eulerAngles.y;
                if (Mathf.Approximately(parentY, 180) || Mathf.Approximately(parentY, -180))
                {
                    convertZ(obj);
                }
            }
        }
        /// <summary>
        /// Negates the local Z position of go and every descendant, going through the children
        /// first. Calling it twice restores the original positions.
        /// </summary>
        public static void convertZ(GameObject go)
        {
            for (int i = go.transform.childCount; i >= 1; i--)
            {
                GameObject child = go.transform.GetChild(i - 1).gameObject;
                convertZ(child);
            }
            Vector3 pos = go.transform.localPosition;
            go.transform.localPosition = new Vector3(pos.x, pos.y, -1f * pos.z);

        }
        /// <summary>
        /// Sets the layer on go and, recursively, on every descendant. Setting the layer on a
        /// parent alone does not change its children.
        /// </summary>
        public static void exchangeLayer(GameObject go, int mask)
        {
            go.layer = mask;
            for (int i = go.transform.childCount; i >= 1; i--)
            {
                GameObject child = go.transform.GetChild(i - 1).gameObject;
                exchangeLayer(child, mask);
            }

        }

        /// <summary>
        /// Overload for callers that pass a name that is not a string, such as a number; it is
        /// turned into text with ToString.
        /// </summary>
        public static void initGameObject(GameObject obj, Transform parent, object name)
        {
            initGameObject(obj, parent, name.ToString());
        }

        /// <summary>
        /// typeName is resolved with Type.GetType, so it follows the same assembly lookup rules as
        /// createObject.
        /// </summary>
        public static System.Object[] getComponents(GameObject obj, string typeName)
        {
            Type type = Type.GetType(typeName);
            return obj.GetComponents(type);
        }

        public static System.Object[] getComponentsInChildren(GameObject obj, string typeName)
        {
            Type type = Type.GetType(typeName);
            return obj.GetComponentsInChildren(type);
        }

        public static System.Object getComponentInChildren(GameObject obj, string typeName)
        {
            Type type = Type.GetType(typeName);
            return obj.GetComponentInChildren(type);
        }

        public static string getPlayerPrefs(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        /// <summary>
        /// Sets the playback speed of the named animation state; a rate of 1 is normal speed and 0
        /// pauses it.
        /// </summary>
        public static void changeAnimationRate(UnityEngine.Animation a, string name, float rate)
        {
            a[name].speed = rate;
        }
        /// <summary>
        /// 返回参数为7,依次为hp、攻击、防御、攻速、射程、攻击减伤、暴击
        /// </summary>
        public static float[] getBattleAttribute(DHero heroData, string typeNum = "")
        {
            IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
            int star = heroData.Star;
            int qhLv = heroData.QhLevel;
            int level = heroData.Level;
            // typeNum lets the UI preview a change without applying it. "starUpX<n>", "QhLvUpX<n>"
            // or "LevelUpX<n>" adds n to the star, enhancement level or level. Only the first
            // matching form applies.
            if (typeNum.Contains("starUpX"))
            {
                star = star + int.Parse(typeNum.Split('X')[1]);
            }
            else if (typeNum.Contains("QhLvUpX"))
            {
                int type = int.Parse(typeNum.Split('X')[1]);
                qhLv = qhLv + int.Parse(typeNum.Split('X')[1]);
                if (type == 1)
                {
                    star = 1;
                }
                if (type == -1)
                {
                    star = 5;
                }
            }
            else if (typeNum.Contains("LevelUpX"))
            {
                level = level + int.Parse(typeNum.Split('X')[1]);
            }
            // The star-up row is keyed by star and enhancement level; star 3 with enhancement
            // level 2 reads "star-3-2".
            IHeroStarUp heroStarUp = FennoDexApplication.getSpecItem<IHeroStarUp>("star-" + star + "-" + qhLv);
            float[] attribute = heroSpec.BattleProperty;
            float[] increaseRate1 = heroSpec.BattleIncrease;
            float[] increaseRate10 = heroSpec.BattleIncreaseby10;
            float[] battleAttribute = new float[attribute.Length];
            float[] passAttribute = new float[attribute.Length];

            //增幅成长率
            float lvUpRefRate = heroStarUp.TotalUp - heroStarUp.EveryUp;
            float buildingBuff = (float)heroData.BuildingBuff;
            // i counts completed blocks of ten levels: levels 1 to 10 give 0, and levels 11 to 20
            // give 1.
            int i = ((level - 1) / 10);

            //被动技能增加的属性值
            for (int k = 0; k < attribute.Length; k++)
            {
                passAttribute[k] = 0;
            }
            string[] activeSkillList = getAwakenPassiveOpenList(heroData);
            int m = -1;
            // m keeps the index aligned with AwakenSkillOpenLv while null slots are skipped. Only
            // self-target skills count, and only their first buff is read.
            foreach (var skillRefId in activeSkillList)
            {
                m++;

                if (null == skillRefId)
                {
                    continue;
                }
                ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillRefId);
                if (0 != skillSpec.Target)
                {
                    continue;
                }
                IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(skillSpec.BuffList[0]);
                //只关心影响战斗属性的buff
                if (5 != buffSpec.EffectType || 1 != buffSpec.Param1 || -1 != buffSpec.Duration)
                {
                    continue;
                }
                // Param2 is a 1-based attribute index. The bonus is Param3 plus ParaInc3 for each
                // open level above 1; for example, Param3 10, ParaInc3 2 and open level 3 add 14.
                passAttribute[(int)(buffSpec.Param2) - 1] = passAttribute[(int)(buffSpec.Param2) - 1] + buffSpec.Param3 + (heroData.AwakenSkillOpenLv[m] - 1) * buffSpec.ParaInc3;
            }
            for (int j = 0; j < attribute.Length; j++)
            {


                float v1 = attribute[j];
                float baseInc = increaseRate1[j] * (level - 1);
                // With i block count, the multiplier is level*(i+1) - 5i² - 5i - 1. Level 1 gives
                // 0, level 10 gives 9 and level 15 (i = 1) gives 19.
                float incBase10 = increaseRate10[j] * (level * (i + 1) - 5f * i * i - 5f * i - 1);
                float expVal = attribute[j] * lvUpRefRate;
                float bNum = passAttribute[j]; ;
                float buildBuff = (float)heroData.BattleBuff[j];
                float buffRate = 1f + buildingBuff;
                // Base, per-level growth, ten-level growth, star-up share, passive bonus and
                // battle buff are added first, and the sum is then scaled by (1 + BuildingBuff).
                battleAttribute[j] = (v1 + baseInc + incBase10 + expVal + bNum + buildBuff) * buffRate;
            }

            return battleAttribute;
        }

        /// <summary>
        /// Adds the hero's ElementBuff to the spec's ElementProperty index by index. The output
        /// length follows the spec array.
        /// </summary>
        public static float[] getElementAttribute(DHero dHero)
        {
            IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(dHero.RefId);
            float[] eleAttr = new float[heroSpec.ElementProperty.Length];
            for (int i = 0; i < eleAttr.Length; i++)
            {
                eleAttr[i] = dHero.ElementBuff[i] + heroSpec.ElementProperty[i];
            }
            return eleAttr;
        }


        /// <summary>
        /// 返回参数4,依次为hp、攻击、防御、速度
        /// </summary>
        public static float[] getExtendAttribute(DHero heroData, string typeNum = "")
        {
            IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
            int qhLv = heroData.QhLevel;
            // "QhLvUpX<n>" previews the extended values at n more enhancement levels.
            if (typeNum.Contains("QhLvUpX"))
            {
                qhLv = qhLv + int.Parse(typeNum.Split('X')[1]);
            }

            float[] extendAttribute = heroSpec.ExtendProperty;
            float[] extendAttritute = new float[extendAttribute.Length];

            float[] attribute = new float[extendAttribute.Length];
            // At enhancement level 0 no break row is read and the break bonus is all zero.
            // Otherwise the row key is "<Quality>-<Job>-<JobSub>-<qhLv>".
            if (qhLv != 0)
            {
                string breakId = heroSpec.Quality.ToString() + "-" + heroSpec.Job.ToString() + "-" + heroSpec.JobSub.ToString() + "-" + qhLv.ToString();
                IHeroBreakExProperty ihBreak = FennoDexApplication.getSpecItem<IHeroBreakExProperty>(breakId);
                attribute = ihBreak.TotalExtendProperty;
            }
            else
            {
                for (int i = 0; i < attribute.Length; i++)
                {
                    attribute[i] = 0;
                }
            }

            for (int j = 0; j < extendAttribute.Length; j++)
            {
                // Each value adds the spec's base value, the hero's ExtendBuff and the break
                // bonus.
                extendAttritute[j] = extendAttribute[j] + (float)heroData.ExtendBuff[j] + attribute[j];
            }

            // Same self-target passive scan as in getBattleAttribute, but it takes buffs whose
            // Param1 is 3, and k indexes AwakenSkillOpenLv directly because the arrays are
            // aligned.
            string[] activeSkillList = getAwakenPassiveOpenList(heroData);
            for (int k = 0; k < activeSkillList.Length; k++)
            {
                string skillRefId = activeSkillList[k];
                if (null == skillRefId)
                {
                    continue;
                }
                ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillRefId);
                if (0 != skillSpec.Target)
                {
                    continue;
                }
                IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(skillSpec.BuffList[0]);

                if (5 != buffSpec.EffectType || 3 != buffSpec.Param1 || -1 != buffSpec.Duration)
                {
                    continue;
                }
                extendAttritute[(int)(buffSpec.Param2) - 1] = extendAttritute[(int)(buffSpec.Param2) - 1] + buffSpec.Param3 + (heroData.AwakenSkillOpenLv[k] - 1) * buffSpec.ParaInc3;
            }


            return extendAttritute;
        }

        /// <summary>
        /// Returns a new list of matching items in their original order. The source list is not
        /// changed, and a null list or filter gives an empty list.
        /// </summary>
        public static List<T> FindAllFromList<T>(List<T> list, Predicate<T> filter)
        {
            List<T> temp = new List<T>();
            if (null == list || null == filter)
            {
                return temp;
            }

            foreach (T itor in list)
            {
                if (filter(itor))
                {
                    temp.Add(itor);
                }
            }

            return temp;
        }

        /// <summary>
        /// Removes every item that matches the filter from list itself and returns that same list,
        /// or null when the list or filter is null.
        /// </summary>
        public static List<T> RemoveAllFromList<T>(List<T> list, Predicate<T> filter)
        {
            if (null == list || null == filter)
            {
                return null;
            }

            // Matches are collected first and removed afterwards, so the list is not changed while
            // it is being enumerated.
            List<T> temp = LuaUtil.FindAllFromList(list, filter);

            foreach (T itor in temp)
            {
                list.Remove(itor);
            }

            return list;
        }

        /// <summary>
        /// Rejects null, empty, and space-only names. Only the ' ' character is stripped, so a name
        /// made of tabs passes.
        /// </summary>
        public static bool isNameValid(string name)
        {
            if (null == name)
            {
                return false;
            }
            if (name.Equals(String.Empty))
            {
                return false;
            }
            if (name.Replace(" ", String.Empty).Equals(String.Empty))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reuses the action already registered under fireKey in the processor's list, or creates
        /// one from the Global TimingCallBackAction prefab under anchor. Then it pushes a fireKey
        /// event that carries the delay and callback.
        /// </summary>
        public static AbstractAction timingCallBack(ActionProcessor processor, Transform anchor, float delayTime, string fireKey, TimingCallBackAction.CallBack callBack)
        {
            AbstractAction action = null;
            List<ActionCollectionItem> actionCollectionItems = processor.ActionList.Param;
            bool exist = false;
            foreach (ActionCollectionItem actionCollectionItem in actionCollectionItems)
            {
                if (actionCollectionItem.Action.fireKey.Equals(fireKey))
                {
                    exist = true;
                    action = actionCollectionItem.Action;
                    break;
                }
            }
            // A new action's fireKey is set and it is added to the processor's list before the
            // trigger event is pushed, so later calls with the same key find and reuse it.
            if (!exist)
            {
                UnityEngine.Object bundle = ResourceManager.Instance.loadFromBundle("Global", "TimingCallBackAction");
                GameObject go = UnityEngine.Object.Instantiate(bundle) as GameObject;
                LuaUtil.initGameObject(go, anchor, fireKey);
                ActionCollectionItem collectionItem = new ActionCollectionItem();
                collectionItem.Action = go.GetComponent<AbstractAction>();
                collectionItem.Action.fireKey = fireKey;
                actionCollectionItems.Add(collectionItem);
                action = collectionItem.Action;
            }
            GameEvent triggerEvent = LuaUtil.createGameEvent(fireKey);
            triggerEvent.Param.Add("delay", delayTime);
            triggerEvent.Param.Add("callBack", callBack);
            EventManager.Instance.pushEvent(triggerEvent, processor.gameObject);
            return action;
        }

        /// <summary>
        /// The id's prefix picks which inventory list in Variables to search. An unknown prefix or
        /// an item not found returns 0.
        /// </summary>
        public static int getItemNumInBag(string refId)
        {
            if (refId.StartsWith("prop"))
            {
                System.Collections.IList itemList = (FennoDexApplication.Instance.Variables["PropList"] as System.Collections.IList);
                foreach (DProp dItem in itemList)
                {
                    if (dItem.RefId.Equals(refId))
                    {
                        return dItem.PropNum;
                    }
                }
            }
            else if (refId.StartsWith("gem"))
            {
                System.Collections.IList itemList = (FennoDexApplication.Instance.Variables["GemList"] as System.Collections.IList);
                foreach (DGem dItem in itemList)
                {
                    if (dItem.RefId.Equals(refId))
                    {
                        return dItem.GemNum;
                    }
                }
            }
            else if (refId.StartsWith("medica"))
            {
                System.Collections.IList itemList = (FennoDexApplication.Instance.Variables["MedicaList"] as System.Collections.IList);
                foreach (DMedica dItem in itemList)
                {
                    if (dItem.RefId.Equals(refId))
                    {
                        return dItem.MedicaNum;
                    }
                }
            }
            else if (refId.StartsWith("c-"))
            {
                // For chip ids such as "c-hero…", the second '-' segment picks the hero or
                // equipment chip list. The match still compares the full id, "c-" included.
                string[] refIdStr = refId.Split('-');
                System.Collections.IList itemList = null;
                if (refIdStr[1].StartsWith("hero"))
                {
                    itemList = (FennoDexApplication.Instance.Variables["HeroChipList"] as System.Collections.IList);
                }
                else if (refIdStr[1].StartsWith("equip"))
                {
                    itemList = (FennoDexApplication.Instance.Variables["EquipChipList"] as System.Collections.IList);
                }
                foreach (DChip dItem in itemList)
                {
                    if (dItem.RefId.Equals(refId))
                    {
                        
                        return dItem.ChipNum;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Writes the RGB channels as six hex digits with no alpha. For example, (1, 0.5, 0) gives
        /// FF, 7F and 00, which makes "FF7F00".
        /// </summary>
        public static string colorToString(Color color)
        {
            // The cast truncates rather than rounds, so 0.5 * 255 = 127.5 becomes 127. A single
            // hex digit is padded with a leading zero.
            string r = ((int)(color.r * 255)).ToString("X");
            if (r.Length == 1)
            {
                r = "0" + r;
            }
            string g = ((int)(color.g * 255)).ToString("X");
            if (g.Length == 1)
            {
                g = "0" + g;
            }
            string b = ((int)(color.b * 255)).ToString("X");
            if (b.Length == 1)
            {
                b = "0" + b;
            }
            return r + g + b;
        }

        /// <summary>
        /// Replaces each configured keyword found in content with the same number of '*'. For
        /// example, keyword "abc" turns "xabcx" into "x***x". Later keywords are checked against
        /// the text already masked.
        /// </summary>
        public static string stringtLegality(String content)
        {
            string[] keywordArr = FennoDexApplication.Instance.Config["keyword"] as string[];
            foreach (var keyword in keywordArr)
            {
                if (content.Contains(keyword))
                {
                    int len = keyword.Length;
                    string result = string.Empty;
                    for (int i = 0; i < len; i++)
                    {
                        result += "*";

                    }
                    content = content.Replace(keyword, result);
                }
            }
            return content;
        }
        /// <summary>
        /// Returns true and shows the "ui.word.invalid" dialog as soon as any keyword is found. It
        /// stops at the first match.
        /// </summary>
        public static bool isStringtLegality(String content)
        {
            bool _result = false;
            string[] keywordArr = FennoDexApplication.Instance.Config["keyword"] as string[];
            foreach (var keyword in keywordArr)
            {
                if (content.Contains(keyword))
                {
                    int len = keyword.Length;
                    string result = string.Empty;
                    for (int i = 0; i < len; i++)
                    {
                        result += "*";

                    }
                    content = content.Replace(keyword, result);
                    _result = true;
                    break;
                }
            }
            if (_result)
            {
                UIManager.Instance.popErrorDlg("ui.word.invalid");
            }
            return _result;
        }

        /// <summary>
        /// Rebuilds cached hero lists in Variables. If any source list or the hero specs are
        /// missing, it sets needUpdateSortTable and returns without writing anything.
        /// </summary>
        public static void updateSortTable()
        {
            List<DHero> heroListLvLimit = new List<DHero>();
            List<DHero> heroAllList = new List<DHero>();
            List<DHero> heroFightList = new List<DHero>();
            List<DChip> heroChipList = new List<DChip>();
            List<DHero> dHero1 = FennoDexApplication.Instance.Variables.GetValueOrDefault("HeroList") as List<DHero>;
            if (null == dHero1)
            {
                needUpdateSortTable = true;
                return;
            }
            if (FennoDexApplication.getAllSpecItem<IHero>() == null)
            {
                needUpdateSortTable = true;
                return;
            }
            List<DHero> dHero2 = FennoDexApplication.Instance.Variables.GetValueOrDefault("HeroBagList") as List<DHero>;
            if (null == dHero2)
            {
                needUpdateSortTable = true;
                return;
            }
            heroChipList = FennoDexApplication.Instance.Variables.GetValueOrDefault("HeroChipList") as List<DChip>;
            if (null == heroChipList)
            {
                needUpdateSortTable = true;
                return;
            }
            // Field heroes and bag heroes are merged and sorted by ascending quality. List.Sort is
            // not stable, so heroes of equal quality can change order.
            heroAllList.AddRange(dHero1);
            heroAllList.AddRange(dHero2);
            heroAllList.Sort(HEROSORT1);
            // The chip list stored under "HeroChipList" is sorted in place, and that same list
            // object is also stored under the new key below.
            heroChipList.Sort(HEROCHIPSORT1);
            List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
            foreach (DHero dHero in heroAllList)
            {
                IHero spec = FennoDexApplication.getSpecItem<IHero>(dHero.RefId);
                // A hero counts as available when it has no matching dungeon or its dungeon's
                // FightState is 0. The level-limited list also requires level 1 and quality 1 or
                // 2.
                DDungeon dDungeon = getValueWithIdFromList(dungeonList, "Id_I", dHero.DungeonId) as DDungeon;
                if (null == dDungeon)
                {
                    heroFightList.Add(dHero);
                }
                else
                {
                    if (0 == dDungeon.FightState)
                    {
                        heroFightList.Add(dHero);
                    }
                }

                if (dHero.Level == 1)
                {
                    if (spec.Quality == 1 || spec.Quality == 2)
                    {
                        if (null == dDungeon)
                        {
                            heroListLvLimit.Add(dHero);
                        }
                        else
                        {
                            if (0 == dDungeon.FightState)
                            {
                                heroListLvLimit.Add(dHero);
                            }
                        }
                    }
                }

            }

            setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroBlueAndPurpleListSortLimitLv", heroListLvLimit);
            setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroBlueAndPurpleListSort", heroFightList);
            setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "HeroChipBlueAndPurpleListSort", heroChipList);
            needUpdateSortTable = false;
        }

        /// <summary>
        /// Pops the reward window on the home root. type 1 picks the default layout and any other
        /// value picks the alternate one, and collectList is passed as the window's parameter.
        /// </summary>
        public static void collectAward(string[] collectList, int type = 1)
        {
            GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            GameEvent popEvent = LuaUtil.createGameEvent("Game.PopUI");
            if (type == 1)
            {
                popEvent.Param.Add("uiName", "UICommonHuoDe");
            }
            else
            {
                popEvent.Param.Add("uiName", "UICommonHuoDe-2");
            }


            popEvent.Param.Add("bundleName", "Global");
            popEvent.Param.Add("param", collectList);
            EventManager.Instance.pushEvent(popEvent, root);
        }
        /// <summary>/// 转换时间戳成DateTime
        /// </summary>
        /// <param name="timeStamp">java的时间戳</param>
        /// <returns></returns>
        public static DateTime GetTime(long timeStamp)
        {
            // The timestamp is in milliseconds since the Unix epoch, and each millisecond is
            // 10,000 ticks; 1000 gives one second past the epoch. The result's Kind is
            // Unspecified.
            long srcTick = new DateTime(1970, 1, 1).Ticks + timeStamp * 10000;
            return new DateTime(srcTick);
        }




        /// <summary>
        /// Keeps, in their original order, the items whose spec Type, written as text, equals
        /// sortType; for example, Type 2 matches "2".
        /// </summary>
        public static List<DEquip> getEquipBagSortList(List<DEquip> equipList, string sortType)
        {
            List<DEquip> sortEquipList = new List<DEquip>();
            for (int i = 0; i < equipList.Count; i++)
            {
                IEquip spec = FennoDexApplication.getSpecItem<IEquip>(equipList[i].RefId);
                if (spec.Type.ToString() == sortType)
                {
                    sortEquipList.Add(equipList[i]);
                }
            }
          
            return sortEquipList;

        }


    }
}
