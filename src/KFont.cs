/*
 * Keeps a sorting layer name and applies it to the attached renderer whenever the name is set.
 */
using UnityEngine;
public class KFont : MonoBehaviour
{
	public int sortingOrder;
	private string sortingName = "Default";

	public string SortingLayerName{
		get{
			return sortingName;
		}
		set{
			sortingName = value;
			renderer.sortingLayerName = sortingName;
		}
	}
}
