/*
 * Gives the attached camera a screen-sized render texture with a 16-bit depth buffer when none is
 * assigned and the camera has no target yet. The held texture is destroyed when the object is
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// 效果Camera的控制器
/// </summary>
public class EffectCameraController : MonoBehaviour {
	
	public RenderTexture renderTex;//渲染到的贴图

	/// <summary>
	/// 对Camera初始化
	/// </summary>
	void Start () {
		if(null == renderTex){
			renderTex = new RenderTexture(Screen.width, Screen.height, 16);
			Camera camera = gameObject.GetComponent<Camera>();
			//将渲染的贴图应用到Camera上
			if(null == camera.targetTexture){
				camera.targetTexture = renderTex;
			}
		}
	}
	
	void OnDestroy(){
		if(null != renderTex){
			DestroyImmediate(renderTex);
			renderTex = null;
		}
	}
}
