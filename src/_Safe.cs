using UnityEngine;

/// <summary>
/// Spins the shield graphic about the Z axis at -120 degrees per second.
/// </summary>
public class _Safe : MonoBehaviour
{
    public Vector3 speed = new Vector3(0,0,-4);
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles += speed * Time.deltaTime * 30;
    }
}
