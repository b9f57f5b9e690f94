/*
 * Swaps child renderers onto a clipping material and keeps that material's clip rectangle updated.
 * On start, every child MeshRenderer whose shader name contains "BlendVertexColor" is given one
 * shared copy of a material, switched to the "Hidden/"-prefixed variant of its shader when
 * Shader.Find locates one. Each frame, the clip rectangle, offset by this object's world position,
 * is written into that copy. The copy is destroyed along with the component.
 */
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Log;
public class ClippingPanel : MonoBehaviour
{
	public Rect clip;
	Material dynamicMat;
		
	void Start ()
	{
		
		MeshRenderer[] renders = this.transform.GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer mesh in renders)
		{
			Material oldMat = mesh.sharedMaterial;

			if (oldMat.shader.name.Contains("BlendVertexColor"))
			{
				// Only the first matching renderer's material is copied; every later match gets
				// that same copy, even if its own material differed.
				if (dynamicMat == null)
				{
					Shader clippingShader = Shader.Find("Hidden/" + oldMat.shader.name);
					dynamicMat = new Material(oldMat);
					// The name reads transform.parent.parent, so this object needs a grandparent
					// in the hierarchy.
					dynamicMat.name = "[KC] " +  oldMat.name + transform.parent.parent.gameObject.name;
					dynamicMat.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
					dynamicMat.CopyPropertiesFromMaterial(oldMat);
					if (clippingShader != null)
					{
						dynamicMat.shader = clippingShader;
					}
					else 
					{
						Logger.e("Shader doesn't have a clipped shader version for " + oldMat.shader.name);
					}
				}
				
				mesh.materials = new Material[]{dynamicMat};
			}	
		}
	}
	
	void OnDestroy ()
	{
		if (dynamicMat)
		{
			DestroyImmediate(dynamicMat);
		}
	}
	
	void Update()
	{
		Vector4 range = new Vector4();
		
		range.x = clip.x;
		
		range.y = clip.y;
		
		// The shader gets half-extents, so the rectangle's x and y are treated as its centre.
		range.z = clip.width * 0.5f;
		
		range.w = clip.height * 0.5f;
		
		Vector3 v = transform.position;
		
		range.x += v.x;
		
		range.y += v.y;
		
		if (dynamicMat != null)
		{
			Vector2 softness = new Vector2(1000f, 1000f);
			
			// Example: clip (0,0,200,100) at position (10,20) gives range (10,20,100,50), so
			// _ClipRange0 becomes (-0.1,-0.4,0.01,0.02), which maps the rectangle onto -1..1 in
			// each axis.
			dynamicMat.SetVector(Shader.PropertyToID("_ClipRange0"), new Vector4(-range.x / range.z, -range.y / range.w, 1f / range.z, 1f / range.w));

			dynamicMat.SetVector(Shader.PropertyToID("_ClipArgs0"), softness);
		}
	}
}
