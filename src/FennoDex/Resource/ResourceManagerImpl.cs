/*
 * Runs asset-bundle loads as coroutines for ResourceManager on an object that survives scene
 * loads. A bundle is either fetched from StreamingAssets through WWW or built from a byte buffer
 * with CreateFromMemory. The resulting bundle is renamed to the requested file name and passed to
 * the callback, which uses that name to find its pending entry.
 */
using System;
using UnityEngine;
using System.Collections;
using FennoDex.Log;

namespace FennoDex.Resource
{
	public class ResourceManagerImpl : MonoBehaviour
	{
		internal delegate void Callback (AssetBundle ab);
		void Awake ()
		{
			// Kept across scene loads so coroutines started by the singleton ResourceManager are
			// not cut off.
			DontDestroyOnLoad (this);
		}
		
		internal void loadAssetBundle (String name, byte[] buffer, Callback handleFinished)
		{
			Logger.d("load asset bundle " + name);
			StartCoroutine (loadAssetBundleImpl (name, buffer, handleFinished));
		}
		
		internal void loadFromStreamingAssets (String fileName, Callback handleFinished)
		{
			StartCoroutine (loadFromStreamingAssetsImpl (fileName, handleFinished));
		}
		
		IEnumerator loadFromStreamingAssetsImpl (String fileName, Callback handleFinished)
		{
			string filePath = "file://" + UnityEngine.Application.streamingAssetsPath + "/" + fileName;

			if(UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				filePath = UnityEngine.Application.streamingAssetsPath + "/" + fileName;
			}

			WWW www = new WWW (filePath);
			yield return www;

			if (string.IsNullOrEmpty (www.error)) {
				// The bundle's name is set to the file name so ResourceManager can find its entry
				// by it.
				// A load that yields no bundle is passed on as null for ResourceManager to resolve.
				if (www.assetBundle != null)
					www.assetBundle.name = fileName;
				handleFinished (www.assetBundle);
			} else {
				Logger.i(filePath);
				Logger.e (www.error);
			}
		}
		
		IEnumerator loadAssetBundleImpl (String name, byte[] buffer, Callback handleFinished)
		{
			Logger.d("loadAssetBundleImpl" + name);
			AssetBundleCreateRequest request = AssetBundle.CreateFromMemory (buffer);
			yield return request;
			
			Logger.d("loadAssetBundleImpl finished.");
			// Here the callback may be null, in which case the created bundle is not named or
			// passed anywhere.
			if (handleFinished != null) {
				Logger.d("loadAssetBundleImpl assetbundle : " + name);
				if (request.assetBundle != null)
					request.assetBundle.name = name;
				handleFinished (request.assetBundle);
			}
		}
	}
}
