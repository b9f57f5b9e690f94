using FennoDex.Application;
using FennoDex.Util;
using LitJson;

/// <summary>
/// Class for ui choose buff controller.
/// </summary>
public class UIChooseBuffController : UIController
{
    /// <summary>
    /// The fire l.
    /// </summary>
	public UILabel fireL;
    /// <summary>
    /// The ice L.
    /// </summary>
	public UILabel iceL;
    /// <summary>
    /// The nature L.
    /// </summary>
	public UILabel natureL;
    /// <summary>
    /// The dark L.
    /// </summary>
	public UILabel darkL;
    /// <summary>
    /// The light L.
    /// </summary>
	public UILabel lightL;
    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start ()
	{
		initBackground ();
		// transData must be a UICreateBuildingController; every element gets the same bonus value.
		UICreateBuildingController data = transData as UICreateBuildingController;
		int buff = data.buildInfo.BuffUnsure;
		fireL.text = "+ " + buff;
		iceL.text = "+ " + buff;
		natureL.text = "+ " + buff;
		darkL.text = "+ " + buff;
		lightL.text = "+ " + buff;
	}
}
