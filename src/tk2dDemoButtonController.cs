/*
 * Spins its object about its local up axis every frame, at a speed the spin methods set.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour 
{
	void Update()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft()
	{
		spinSpeed = 4.0f;
	}

	void SpinRight()
	{
		spinSpeed = -4.0f;
	}

	void StopSpinning()
	{
		spinSpeed = 0.0f;
	}
	
	float spinSpeed = 0.0f;
}
