/*
 * Registers this controller as UIManager.maskRoot when it starts.
 */
using FennoDex.Controller;
using FennoDex.UI;

public class MaskRootController : NormalController
{
	void Start () 
	{
		UIManager.maskRoot = this;
	}
}
