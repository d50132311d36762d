using UnityEngine;

/// <summary>
/// Scrolls the background left and snaps it back to originPosition once it passes x -30.58, so the
/// strip loops.
/// </summary>
public class _BackGroundMove : MonoBehaviour
{
    public Transform originPosition;
    public static float backgroundSpeed;
    private void Start()
    {
        backgroundSpeed = 0.3f;
    }

    private void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * backgroundSpeed);
        if (transform.localPosition.x < -30.58f)
        {
            transform.localPosition = originPosition.localPosition;
        }
    }

}
