/*
 * Keeps a PNG's raw bytes and decodes them into a Texture2D on the first getTexture2D call; later
 * calls return that same texture whatever size they pass.
 */
using UnityEngine;
using FennoDex.Util;

public class PngLoader : FennoDex.Loader.BaseLoader{
	//avoid twice data loading.
	public byte[] rawData;

	private Texture2D tex;
	public override void loadFromFile (string path, string file)
	{
		rawData = FileUtil.loadFileAsBinary(path , file);
	}
	/**
	 * 获取Texture2D
	 */
	public Texture2D getTexture2D(int w,int h){
		if(tex == null){
			tex = new Texture2D(w,h);
			tex.LoadImage(rawData);
		}
		return tex; 
	}
}
