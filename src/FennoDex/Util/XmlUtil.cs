/*
 * Builds spec objects from XML elements by reflection. Each public property of the target is
 * filled from the attribute whose name is the property name with its first letter lowercased. How
 * the attribute text is parsed depends on the property type: scalars, comma lists, two-dimensional
 * tables, string-keyed dictionaries or enums. A property of an unsupported type is logged and
 * reported through a COMMON_ERROR event, and filling carries on with the next property.
 */
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using FennoDex.Log;
using FennoDex.Event;
using FennoDex.Application;

namespace FennoDex.Util
{
	public class XmlUtil
	{
		public XmlUtil ()
		{
		}
		
		/// <summary>
		/// A null element returns null. The target type name is prefixed with
		/// com.model.bean.game.spec, so only types in that namespace can be created by name.
		/// </summary>
		public static object parseXmlToObject (XElement ele, string targetType)
		{
			if (null == ele)
				return null;
			//we should init the object's fields by the xml's attribute.
			object targetObj = Activator.CreateInstance(Type.GetType("com.model.bean.game.spec." + targetType));
			fillFields (targetObj, ele);
			return targetObj;
		}
		
		/// <summary>
		/// T needs a parameterless constructor for Activator.CreateInstance&lt;T&gt;. A null
		/// element returns default(T).
		/// </summary>
		public static T parseXmlToObject<T> (XElement ele)
		{
			if (null == ele)
				return default (T);
			//we should init the object's fields by the xml's attribute.
			T targetObj = Activator.CreateInstance<T>();
			fillFields (targetObj, ele);
			return targetObj;
		}
		
		private static void fillFields (System.Object obj, XElement ele)
		{
			//get prop value 
			PropertyInfo[] prop = obj.GetType().GetProperties ();
			foreach (PropertyInfo p in prop) {
				String name = p.Name;
				//make sure the first word is lower case
				name = name.Substring (0, 1).ToLower () + name.Substring (1);
				// A comma list: 10,20,5 becomes {10, 20, 5}. The attribute must exist, since the
				// Value of a missing attribute throws. Among the types handled here, only int and
				// string tolerate an absent attribute.
				if (p.PropertyType == typeof(int[])) {
					string value = ele.Attribute (name).Value;
					string[] strs = value.Split (',');
					int[] props = new int[strs.Length];
					for (int i = 0; i < strs.Length; i ++) {
						props [i] = int.Parse (strs [i]);
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(int[,])) {
					string value = ele.Attribute (name).Value;
					// RemoveEmptyEntries drops empty rows, so an empty attribute leaves no rows
					// and tempStrs[0] throws.
					string[] tempStrs = value.Split (new string[]{",,"}, StringSplitOptions.RemoveEmptyEntries);
					string[] strs = tempStrs[0].Split (',');
					int[,] props = new int[tempStrs.Length, strs.Length];
					for (int i = 0; i < tempStrs.Length; i ++) {
						strs = tempStrs [i].Split (',');
						for (int j = 0; j < strs.Length; j ++) {
							props [i, j] = int.Parse (strs [j]);
						}
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(int)) {
					// An absent int attribute leaves the property at its existing value.
					XAttribute xa = ele.Attribute(name);
					if (xa != null)
					{
						string value = ele.Attribute (name).Value;
						// int and long use the current culture, while float and double below use
						// InvariantCulture, so their decimals are always written with a dot.
						p.SetValue (obj, int.Parse (value), null);
					}
				} else if (p.PropertyType == typeof(long[])) {
					string value = ele.Attribute (name).Value;
					string[] strs = value.Split (',');
					long[] props = new long[strs.Length];
					for (int i = 0; i < strs.Length; i ++) {
						props [i] = long.Parse (strs [i]);
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(long[,])) {
					string value = ele.Attribute (name).Value;
					string[] tempStrs = value.Split (new string[]{",,"}, StringSplitOptions.RemoveEmptyEntries);
					string[] strs = tempStrs[0].Split (',');
					long[,] props = new long[tempStrs.Length, strs.Length];
					for (int i = 0; i < tempStrs.Length; i ++) {
						strs = tempStrs [i].Split (',');
						for (int j = 0; j < strs.Length; j ++){
							props [i, j] = long.Parse (strs [j]);
						}
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(long)) {
					string value = ele.Attribute (name).Value;
					p.SetValue (obj, long.Parse (value), null);
				} else if (p.PropertyType == typeof(float[])) {
					string value = ele.Attribute (name).Value;
					string[] strs = value.Split (',');
					float[] props = new float[strs.Length];
					for (int i = 0; i < strs.Length; i ++) {
						props [i] = float.Parse (strs [i], CultureInfo.InvariantCulture);
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(float[,])) {
					string value = ele.Attribute (name).Value;
					string[] tempStrs = value.Split (new string[]{",,"}, StringSplitOptions.RemoveEmptyEntries);
					string[] strs = tempStrs[0].Split (',');
					float[,] props = new float[tempStrs.Length, strs.Length];
					for (int i = 0; i < tempStrs.Length; i ++) {
						strs = tempStrs [i].Split (',');
						for (int j = 0; j < strs.Length; j ++){
							props [i, j] = float.Parse (strs [j], CultureInfo.InvariantCulture);
						}
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(float) ){
					string value = ele.Attribute (name).Value;
					p.SetValue (obj, float.Parse (value, CultureInfo.InvariantCulture), null);
				} else if	(p.PropertyType == typeof (double[]) ) {
					string value = ele.Attribute (name).Value;
					string[] strs = value.Split (',');
					double[] props = new double[strs.Length];
					for (int i = 0; i < strs.Length; i ++) {
						props [i] = double.Parse (strs [i], CultureInfo.InvariantCulture);
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(double[,])){
					string value = ele.Attribute (name).Value;
					string[] tempStrs = value.Split (new string[]{",,"}, StringSplitOptions.RemoveEmptyEntries);
					string[] strs = tempStrs[0].Split (',');
					double[,] props = new double[tempStrs.Length, strs.Length];
					for (int i = 0; i < tempStrs.Length; i ++) {
						strs = tempStrs [i].Split (',');
						for (int j = 0; j < strs.Length; j ++) {
							props [i, j] = double.Parse (strs [j], CultureInfo.InvariantCulture);
						}
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(double)) {
					string value = ele.Attribute (name).Value;
					p.SetValue (obj, double.Parse (value, CultureInfo.InvariantCulture), null);
				} else if (p.PropertyType == typeof(string[])) {
					// Items are not trimmed: a, b yields a and a leading-space b.
					string value = ele.Attribute (name).Value;
					string[] strs = value.Split (',');
					p.SetValue (obj, strs, null);
				} else if (p.PropertyType == typeof(string[,])) {
					string value = ele.Attribute (name).Value;
					string[] tempStrs = value.Split (new string[]{",,"}, StringSplitOptions.RemoveEmptyEntries);
					string[] strs = tempStrs[0].Split (',');
					string[,] props = new string[tempStrs.Length, strs.Length];
					for (int i = 0; i < tempStrs.Length; i ++) {
						strs = tempStrs [i].Split (',');
						for (int j = 0; j < strs.Length; j ++) {
							props [i, j] = strs [j];
						}
					}
					p.SetValue (obj, props, null);
				} else if (p.PropertyType == typeof(string)) {
					// An absent string attribute leaves the property unchanged.
					XAttribute xa = ele.Attribute(name);
					if (xa != null)
					{
						string value = ele.Attribute (name).Value;
						p.SetValue (obj, value, null);
					}
				} else if (typeof(IDictionary).IsAssignableFrom(p.PropertyType)) {
					string value = ele.Attribute(name).Value;
					string[] strs = value.Split(',');
					if (p.PropertyType.GetGenericArguments()[1] == typeof(int)) {
						Dictionary <string, int> dic = new Dictionary<string, int>();
						foreach (string tempStr in strs) {
							string[] tempStrs = tempStr.Split(':');
							if (tempStrs[0].Equals("null")) {
								continue;
							}
							dic.Add(tempStrs[0], int.Parse(tempStrs[1]));
						}
						p.SetValue(obj, dic, null);
					} else if (p.PropertyType.GetGenericArguments()[1] == typeof(long)) {
						Dictionary <string, long> dic = new Dictionary<string, long>();
						foreach (string tempStr in strs) {
							string[] tempStrs = tempStr.Split(':');
							if (tempStrs[0].Equals("null")) {
								continue;
							}
							dic.Add(tempStrs[0], long.Parse(tempStrs[1]));
						}
						p.SetValue(obj, dic, null);
					} else if (p.PropertyType.GetGenericArguments()[1] == typeof(float)) {
						Dictionary <string, float> dic = new Dictionary<string, float>();
						foreach (string tempStr in strs) {
							string[] tempStrs = tempStr.Split(':');
							if (tempStrs[0].Equals("null")) {
								continue;
							}
							dic.Add(tempStrs[0], float.Parse(tempStrs[1], CultureInfo.InvariantCulture));
						}
						p.SetValue(obj, dic, null);
					} else if (p.PropertyType.GetGenericArguments()[1] == typeof(double)) {
						Dictionary <string, double> dic = new Dictionary<string, double>();
						foreach (string tempStr in strs) {
							string[] tempStrs = tempStr.Split(':');
							if (tempStrs[0].Equals("null")) {
								continue;
							}
							dic.Add(tempStrs[0], double.Parse(tempStrs[1], CultureInfo.InvariantCulture));
						}
						p.SetValue(obj, dic, null);
					} else if (p.PropertyType.GetGenericArguments()[1] == typeof(string)) {
						Dictionary <string, string> dic = new Dictionary<string, string>();
						foreach (string tempStr in strs) {
							string[] tempStrs = tempStr.Split(':');
							if (tempStrs[0].Equals("null")) {
								continue;
							}
							dic.Add(tempStrs[0], tempStrs[1]);
						}
						p.SetValue(obj, dic, null);
					} else {
						Logger.e(obj.GetType().Name + "'s field " + name + " with value: " + value + " is not suitable in map parser.");
						FrameworkEvent e = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
						e.Param.Add("message", obj.GetType().Name + "'s field " + name + " with value: " + value + " is not suitable in map parser.");
						EventManager.Instance.pushEventAndExcute(e, FennoDexApplication.Instance.gameObject);
					}
				} else if (p.PropertyType.IsEnum) {
					//handling enums.
					string value = ele.Attribute (name).Value;
					// The attribute text must equal an enum member name exactly. An unknown name
					// makes GetField return null, and the next line throws.
					FieldInfo f = p.PropertyType.GetField (value);
					p.SetValue (obj, f.GetValue (null), null);
				} else {
					Logger.e(obj.GetType().Name + "'s field " + name + " is not suitable in type parser.");
					FrameworkEvent e = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
					e.Param.Add("message", obj.GetType().Name + "'s field " + name + " is not suitable in type parser.");
					EventManager.Instance.pushEventAndExcute(e, FennoDexApplication.Instance.gameObject);
				}
			}
		}
	}
}
