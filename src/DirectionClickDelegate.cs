/*
 * Toggles the clickSwitch integer on clickObject's Animator: any value other than 2 becomes 2, and
 * 2 becomes 1, so repeated clicks alternate between 2 and 1.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using UnityEngine;

public class DirectionClickDelegate : UIDelegate
{
	public GameObject clickObject;
	private Animator directionAnimator;
	private int animKey;
	public void onClick(GameObject obj)
	{
		directionAnimator=clickObject.GetComponent<Animator>();
		animKey=directionAnimator.GetInteger("clickSwitch");
		if(animKey!=2)
		{
			directionAnimator.SetInteger("clickSwitch",2);
		}
		else if(animKey!=1)
		{
			directionAnimator.SetInteger("clickSwitch",1);
		}
	}
}
