/*
 * Deserializes a binary file with the Thrift binary protocol into a new instance of the type named
 * by the file name minus ".bin", then stores that object in the application config.
 */
using UnityEngine;
using FennoDex.Util;
using System;
using System.IO;
using Thrift.Transport;
using Thrift.Protocol;
using FennoDex.Application;

public class BinLoader : FennoDex.Loader.BaseLoader{
	public override void loadFromFile (string path, string file)
	{
		byte[] data = FileUtil.loadFileAsBinary(path , file);
		using(MemoryStream ms = new MemoryStream(data)){
			TProtocol protocol = new TBinaryProtocol(new TMemoryBuffer(data));
			
			string fileNoExtendName = file.Substring(0,file.Length - ".bin".Length);
			string[] ps = file.Split('.');
			TBase objStruct = Activator.CreateInstance(Type.GetType(fileNoExtendName)) as TBase;
			objStruct.Read(protocol);
			
			// For "Game.Hero.bin" the key is "Hero", the second-to-last dot segment.
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Config , ps[ps.Length-2] , objStruct);
		}
	}
}
