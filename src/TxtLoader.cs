/*
 * Reads a text file's lines into a string array and stores it in the config under the first dot
 * segment of the file name.
 */
using System;
using System.IO;
using LitJson;
using FennoDex.Application;
using FennoDex.Util;

public class TxtLoader : FennoDex.Loader.BaseLoader{
	public override void loadFromFile (string path, string file)
	{
		string[] ps = file.Split('.');
		string[] arr = File.ReadAllLines(path + file);
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Config , ps[0] , arr);
	}
}
