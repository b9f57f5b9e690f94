/*
 * Computes positions along a projectile path under constant gravity acting only on the y axis.
 */
using UnityEngine;

public class Parabola
{
	private Vector3 initSpeed;
	private Vector3 gravity;
	private Vector3 startPos;
	
	public Parabola(Vector3 startPos, Vector3 initSpeed, float gravity)
	{
		this.initSpeed = initSpeed;
		this.gravity = new Vector3(0, gravity, 0);
		this.startPos = startPos;
	}
	
	/// <summary>
	/// Returns start + v*t + 0.5*g*t². For example, start 0, v (0,10,0), gravity -9.8 and t 1 give
	/// y = 5.1.
	/// </summary>
	public Vector3 GetPointAtTime(float t)
	{
		return startPos + initSpeed*t + 0.5f*gravity*t*t;
	}
}
