/*
 * Reads spec definitions from XML into the application's Config under "spec", a map from group
 * name to a map from spec id to spec object. Each Group element's first attribute opens a new
 * group, and each ItemSpec element's first attribute names a .NET type that is created by
 * reflection and filled from the element's other attributes by fillFields. The file and stream
 * entry points share this logic and catch any failure, logging the group, id and field last
 * reached, so a bad entry ends that document's load while specs already added stay in the map.
 */
using FennoDex.Loader;
using System;
using System.Reflection;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Log;
using FennoDex.Util;
using System.Xml;
using System.IO;
using System.Globalization;

public class XmlLoader : BaseLoader
{

    /// <summary>
    /// An instance field, so it carries over between loads on one loader; before any Group has been
    /// read it is null and the first ItemSpec's lookup throws.
    /// </summary>
    private string groupName;
    /// <summary>
    /// debugField and debugId hold the last attribute and id handled, only for the failure message.
    /// </summary>
    private string debugField;
    private string debugId;
	public XmlLoader()
	{
	}

	/*
     *load xml file
     */
	public override void loadFromFile(string path, string file)
	{
		try
		{
			path = path.Replace("\\", "/");
			if (!path.EndsWith("/"))
			{
				path = path + "/";
			}

            Dictionary<string, Dictionary<string, object>> specMap = null;
            object tmp = null;
            // The map is shared across loads, so later documents add to it, and a group name or
            // spec id seen before makes Add throw.
            if (FennoDexApplication.Instance.Config.TryGetValue("spec", out tmp))
            {
                specMap = tmp as Dictionary<string, Dictionary<string, object>>;
            }
            else 
            {
                specMap = new Dictionary<string, Dictionary<string, object>>();
                FennoDexApplication.Instance.Config.Add("spec", specMap);
            }
            
			using (var reader = XmlReader.Create(path + file))
			{
				// The loop visits every element in document order without checking nesting, so
				// each ItemSpec joins the most recently read Group.
				reader.MoveToContent();
				while (reader.Read())
				{
                    
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name == "Group")
						{
							// Only the first attribute is read, whatever its name, so the group
							// name must come first.
							reader.MoveToFirstAttribute();
							groupName = reader.Value;
                            specMap.Add(groupName, new Dictionary<string, object>());
						}
						else if (reader.Name == "ItemSpec")
						{
							reader.MoveToFirstAttribute();
							string itemSpecType = reader.Value; //ItemSpec 类型
							// An unresolved type name gives null and CreateInstance then throws;
							// the type also needs a parameterless constructor.
							Type type = Type.GetType(itemSpecType);
							object spec = Activator.CreateInstance(type);
							
							// fillFields continues from the attribute after the type name, so
							// every later attribute is treated as a property value.
							this.fillFields(type, spec, reader);
							// The Id property, read after filling, becomes the key; a non-string
							// Id gives null here and Add throws.
							string id = type.GetProperty("Id").GetGetMethod().Invoke(spec, null) as string;
                            debugId = id;
                            specMap[groupName].Add(id, spec);
						}
					}
				}
                reader.Close();
			}
            GC.Collect();
        }
		catch (Exception e)
		{
            // The catch ends the whole load; specs added before the failure remain in the map.
            Logger.e(e.Message);
            Logger.e("parse xml failed. group : " + groupName +" id : " + debugId + " field : " + debugField);
        }
	}


    /*
     *load xml stream
     */
    public override void loadFromStream(Stream stream)
    {
        try
        {

            Dictionary<string, Dictionary<string, object>> specMap = null;
            object tmp = null;
            if (FennoDexApplication.Instance.Config.TryGetValue("spec", out tmp))
            {
                specMap = tmp as Dictionary<string, Dictionary<string, object>>;
            }
            else
            {
                specMap = new Dictionary<string, Dictionary<string, object>>();
                FennoDexApplication.Instance.Config.Add("spec", specMap);
            }

            // With default settings the reader does not close the caller's stream when disposed.
            using (var reader = XmlReader.Create(stream))
            {
                reader.MoveToContent();
                while (reader.Read())
                {

                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Group")
                        {
                            reader.MoveToFirstAttribute();
                            groupName = reader.Value;
                            specMap.Add(groupName, new Dictionary<string, object>());
                        }
                        else if (reader.Name == "ItemSpec")
                        {
                            reader.MoveToFirstAttribute();
                            string itemSpecType = reader.Value; //ItemSpec 类型
                            Type type = Type.GetType(itemSpecType);
                            object spec = Activator.CreateInstance(type);

                            this.fillFields(type, spec, reader);
                            string id = type.GetProperty("Id").GetGetMethod().Invoke(spec, null) as string;
                            debugId = id;
                            specMap[groupName].Add(id, spec);
                        }
                    }
                }
                reader.Close();
            }
            GC.Collect();
        }
        catch (Exception e)
        {
            Logger.e(e.Message);
            Logger.e("parse xml failed. group : " + groupName + " id : " + debugId + " field : " + debugField);
        }
    }

    /*
     *fill fields
     */
    private void fillFields(Type type, object spec, XmlReader reader)
    {
		// Each attribute name gets its first letter upper-cased to find a property, e.g. hp maps
		// to Hp, and names with no such property are skipped. Values are parsed by the property's
		// exact type; float and double use the invariant culture, int and long the current
		// culture.
		while (reader.MoveToNextAttribute())
		{
			String fieldName = reader.Name;
			fieldName = fieldName.Substring(0, 1).ToUpper() + fieldName.Substring(1);
            debugField = fieldName;
			PropertyInfo prop = type.GetProperty(fieldName);
            if (prop == null)
            {
                continue;
            }
			// One-dimensional arrays split on commas: "1,2,3" gives {1,2,3}; an empty value yields
			// one empty piece, which int.Parse rejects.
			if (prop.PropertyType == typeof(int[]))
			{
				var fieldValue = reader.Value;  
				string[] array = fieldValue.Split(',');
				int[] arrayInt = new int[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					arrayInt[i] = int.Parse(array[i]);
				}
				prop.SetValue(spec, arrayInt, null);
			}
			else if (prop.PropertyType == typeof(int[,]))
			{
				// Two-dimensional values separate rows with ",," and cells with ",": "1,2,,3,4"
				// gives a 2 by 2 array of {1,2} and {3,4}. The column count comes from the first
				// row, so a longer later row throws and a shorter one leaves zeros; an empty value
				// has no rows and array1[0] throws. The long, float, double and string forms below
				// work the same way.
				string[] strArray1 = new string[] { ",," };
				var fieldValue = reader.Value;
				string[] array1 = fieldValue.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
				string[] array = array1[0].Split(',');
				int[,] arrayInt2 = new int[array1.Length, array.Length];
				for (int i = 0; i < array1.Length; i++)
				{
					array = array1[i].Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						arrayInt2[i, j] = int.Parse(array[j]);
					}
				}
				prop.SetValue(spec, arrayInt2, null);
			}
			else if (prop.PropertyType == typeof(int))
			{
				var fieldValue = reader.Value;
				prop.SetValue(spec, int.Parse(fieldValue), null);
			}
			else if (prop.PropertyType == typeof(long[]))
			{
				var fieldValue = reader.Value;
				string[] array = fieldValue.Split(',');
				long[] arrayLong = new long[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					arrayLong[i] = long.Parse(array[i]);
				}
				prop.SetValue(spec, arrayLong, null);
			}
			else if (prop.PropertyType == typeof(long[,]))
			{
				string[] strArray1 = new string[] { ",," };
				var fieldValue = reader.Value;
				string[] array1 = fieldValue.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
				string[] array = array1[0].Split(',');
				long[,] arrayLong = new long[array1.Length, array.Length];
				for (int i = 0; i < array1.Length; i++)
				{
					array = array1[i].Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						arrayLong[i, j] = long.Parse(array[j]);
					}
				}
				prop.SetValue(spec, arrayLong, null);
			}
			else if (prop.PropertyType == typeof(long))
			{
				var fieldValue = reader.Value;
				prop.SetValue(spec, long.Parse(fieldValue), null);
			}
			else if (prop.PropertyType == typeof(float[]))
			{
				var fieldValue = reader.Value;
				string[] array = fieldValue.Split(',');
				float[] arrayFloat = new float[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					arrayFloat[i] = float.Parse(array[i], CultureInfo.InvariantCulture);
				}
				prop.SetValue(spec, arrayFloat, null);
			}
			else if (prop.PropertyType == typeof(float[,]))
			{
				string[] strArray1 = new string[] { ",," };
				var fieldValue = reader.Value;
				string[] array1 = fieldValue.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
				string[] array = array1[0].Split(',');
				float[,] arrayFloat = new float[array1.Length, array.Length];
				for (int i = 0; i < array1.Length; i++)
				{
					array = array1[i].Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						arrayFloat[i, j] = float.Parse(array[j], CultureInfo.InvariantCulture);
					}
				}
				prop.SetValue(spec, arrayFloat, null);
			}
			else if (prop.PropertyType == typeof(float))
			{
				var fieldValue = reader.Value;
				prop.SetValue(spec, float.Parse(fieldValue, CultureInfo.InvariantCulture), null);
			}
			else if (prop.PropertyType == typeof(double[]))
			{
				var fieldValue = reader.Value;
				string[] array = fieldValue.Split(',');
				double[] arrayDouble = new double[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					arrayDouble[i] = double.Parse(array[i], CultureInfo.InvariantCulture);
				}
				prop.SetValue(spec, arrayDouble, null);
			}
			else if (prop.PropertyType == typeof(double[,]))
			{
				string[] strArray1 = new string[] { ",," };
				var fieldValue = reader.Value;
				string[] array1 = fieldValue.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
				string[] array = array1[0].Split(',');
				double[,] arrayDouble = new double[array1.Length, array.Length];
				for (int i = 0; i < array1.Length; i++)
				{
					array = array1[i].Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						arrayDouble[i, j] = double.Parse(array[j], CultureInfo.InvariantCulture);
					}
				}
				prop.SetValue(spec, arrayDouble, null);
			}
			else if (prop.PropertyType == typeof(double))
			{
				var fieldValue = reader.Value;
				prop.SetValue(spec, double.Parse(fieldValue, CultureInfo.InvariantCulture), null);
			}
			else if (prop.PropertyType == typeof(string[]))
			{
				var fieldValue = reader.Value;
				string[] array = fieldValue.Split(',');
				prop.SetValue(spec, array, null);
			}
			else if (prop.PropertyType == typeof(string[,]))
			{
				string[] strArray1 = new string[] { ",," };
				var fieldValue = reader.Value;
				string[] array1 = fieldValue.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
				string[] array = array1[0].Split(',');
				// Cells missing from a shorter row stay null here.
				string[,] arrayString = new string[array1.Length, array.Length];
				for (int i = 0; i < array1.Length; i++)
				{
					array = array1[i].Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						arrayString[i, j] = array[j];
					}
				}
				prop.SetValue(spec, arrayString, null);
			}
			else if (prop.PropertyType == typeof(string))
			{
				var fieldValue = reader.Value;
				prop.SetValue(spec, fieldValue, null);
			}
			else if (typeof(System.Collections.IDictionary).IsAssignableFrom(prop.PropertyType))
			{
				var fieldValue = reader.Value;
				string[] items = fieldValue.Split(',');
				if (prop.PropertyType.GetGenericArguments()[1] == typeof(int))
				{
					Dictionary<string, int> dic = new Dictionary<string, int>();
					foreach (var item in items)
					{
						// A pair without a colon has no result[1] and throws; "a:1:2" keeps only 1
						// as the value.
						string[] result = item.Split(':');
						LuaUtil.setValueWithStringKeyToDictionary(dic, result[0], int.Parse(result[1]));
					}
					prop.SetValue(spec, dic, null);
				}
				else if (prop.PropertyType.GetGenericArguments()[1] == typeof(long))
				{
					Dictionary<string, long> dic = new Dictionary<string, long>();
					foreach (var item in items)
					{
						string[] result = item.Split(':');
						LuaUtil.setValueWithStringKeyToDictionary(dic, result[0], long.Parse(result[1]));
					}
					prop.SetValue(spec, dic, null);
				}
				else if (prop.PropertyType.GetGenericArguments()[1] == typeof(float))
				{
					Dictionary<string, float> dic = new Dictionary<string, float>();
					foreach (var item in items)
					{
						string[] result = item.Split(':');
						LuaUtil.setValueWithStringKeyToDictionary(dic, result[0], float.Parse(result[1], CultureInfo.InvariantCulture));
					}
					prop.SetValue(spec, dic, null);
				}
				else if (prop.PropertyType.GetGenericArguments()[1] == typeof(double))
				{
					Dictionary<string, double> dic = new Dictionary<string, double>();
					foreach (var item in items)
					{
						string[] result = item.Split(':');
						LuaUtil.setValueWithStringKeyToDictionary(dic, result[0], double.Parse(result[1], CultureInfo.InvariantCulture));
					}
					prop.SetValue(spec, dic, null);
				}
				else if (prop.PropertyType.GetGenericArguments()[1] == typeof(string))
				{
					Dictionary<string, string> dic = new Dictionary<string, string>();
					foreach (var item in items)
					{
						string[] result = item.Split(':');
						LuaUtil.setValueWithStringKeyToDictionary(dic, result[0], result[1]);
					}
					prop.SetValue(spec, dic, null);
				}
				else
				{
					// The property keeps its existing value and the next attribute is still
					// processed.
					Logger.e(type.Name + "'s field " + fieldName + " with value: " + fieldValue + " is not suitable in map parser.");
				}
			}
			else if (prop.PropertyType.IsEnum)
			{
				var fieldValue = reader.Value;
				// Enum values must match a member name exactly; an unknown name gives null and
				// GetValue throws.
				var enumField = prop.PropertyType.GetField(fieldValue);
				prop.SetValue(spec, enumField.GetValue(null), null);
			}
			else
			{
				// Unsupported property types are logged and left unset; parsing continues with the
				// next attribute.
				Logger.e(type.Name + "'s field " + fieldName + " is not suitable in type parser.");
			}
		}
    }

   

}
