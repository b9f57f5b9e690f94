/*
 * Fills a tk2d progress bar from 0 to 1 over LifeTime seconds once start is called, then stops
 * updating it.
 */
using UnityEngine;

public class AutoProgressBarController : MonoBehaviour {
	
	public float LifeTime {get;set;}
	private bool playing = false;
	private float timer;
	public tk2dUIProgressBar bar;

	public void start()
	{
		playing = true;
		timer = 0;
	}	
	
	void Update () {
		if(playing)
		{
			timer += Time.deltaTime;
			// Example: LifeTime 2 and timer 0.5 give a bar value of 0.25.
			float value = timer / LifeTime;
			bar.Value = value;
			if(timer >= LifeTime)
			{
				playing = false;
			}
		}	
	}
}
