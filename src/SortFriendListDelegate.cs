/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class SortFriendListDelegate : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
