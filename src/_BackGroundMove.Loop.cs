using UnityEngine;

public partial class _BackGroundMove : MonoBehaviour
{
    public Transform originPosition;

    /// <summary>
    /// Snaps the background back to originPosition once it passes x -30.58, so the strip loops.
    /// </summary>
    private void Update()
    {
        if (transform.localPosition.x < -30.58f)
        {
            transform.localPosition = originPosition.localPosition;
        }
    }

}
