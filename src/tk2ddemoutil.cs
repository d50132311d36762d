using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
/// <summary>
/// 3d spinning button demo component
/// </summary>
public class tk2dDemoButtonController : MonoBehaviour
{
	private float spinSpeed;
	
	void Update()
	{
		// Rotate takes degrees, so spinSpeed is degrees per second; it stays zero until one of the
		// spin methods sets it.
		this.transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);	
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
}

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
/// <summary>
/// Simple reload controller for the demo scenes
/// </summary>
public class tk2dDemoReloadController : MonoBehaviour
{
	void Reload()
	{
		// Reloading the active scene resets every object in it.
		Application.LoadLevel(Application.loadedLevel);	
	}
}
