using UnityEngine;

/// <summary>
/// Follows the main camera by (1 - 1/distance) of its movement: 1 stays put in the world, larger values
/// trail the camera and look further away.
/// </summary>
public class ParallaxController : MonoBehaviour
{
    public float distance = 1;

    Vector3 lastCameraPosition;

    void Start()
    {
        lastCameraPosition = Camera.main.transform.position;
    }

    void LateUpdate()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        transform.position = transform.position + (cameraPosition - lastCameraPosition) * (1 - 1 / distance);
        lastCameraPosition = cameraPosition;
    }
}
