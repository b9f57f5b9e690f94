/*
 * Parses a text file with LitJson and stores the JsonData in the config under the file name's
 * first dot segment, for example "shop" for "shop.json".
 */
using System;
using FennoDex.Util;
using LitJson;
using FennoDex.Application;
public class JsonLoader : FennoDex.Loader.BaseLoader{
	public override void loadFromFile (string path, string file)
	{
		string content = FileUtil.loadFileAsText(path , file);
		
		JsonData jsonObject = JsonMapper.ToObject(content); 
		
		string[] ps = file.Split('.');
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Config , ps[0] , jsonObject);
	}
}
