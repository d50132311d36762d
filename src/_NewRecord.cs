using UnityEngine;

/// <summary>
/// Spins the new-record badge about the Z axis at 30 degrees per second.
/// </summary>
public class _NewRecord : MonoBehaviour
{
    Vector3 speed = new Vector3(0,0,1);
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
