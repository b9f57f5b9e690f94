/*
 * Empty MonoBehaviour; its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class BuildingProgressController : MonoBehaviour {
	public BuildingProgressController () {
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
