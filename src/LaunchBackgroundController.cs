/*
 * At launch, shows one of three logo objects based on the saved ChannelId, then sets the camera's
 * pixels per meter from the target resolution.
 */
using UnityEngine;

public class LaunchBackgroundController : MonoBehaviour {

	public tk2dCamera tkCamera;
	public GameObject kingAndDungeonsIcon;
	public GameObject heroHoldOnIcon;
	public GameObject dungeonGenesisIcon;
	
	void Start () {
	
		string channelId = PlayerPrefs.GetString("ChannelId");		

		kingAndDungeonsIcon.SetActive(false);
		heroHoldOnIcon.SetActive(false);
		dungeonGenesisIcon.SetActive (false);
	
		// Two exact channel values each select their own icon. Any other value, including the
		// empty string PlayerPrefs returns when no key is saved, shows kingAndDungeonsIcon.
		if( "800004".Equals(channelId) )
		{
			heroHoldOnIcon.SetActive(true);
		}
		else if("800021".Equals(channelId))
		  {
		   	dungeonGenesisIcon.SetActive(true);
		  }
		else{
			kingAndDungeonsIcon.SetActive(true);
		}

		Vector2 target = tkCamera.TargetResolution;
		// Width divided by 1136: a 2272-wide target gives 2 and a 1136-wide target gives 1.
		tkCamera.CameraSettings.orthographicPixelsPerMeter = target.x/1136;
	}
	

}
