/*
 * Sets the camera's pitch from the stick's vertical axis. The angle is not accumulated: it is
 * -Vertical times 40, clamped to plus or minus rotation.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public Stick stick;
    public float rotation;
    private float sensitivity = 40.0f;
    private float minR;
    private float maxR;

    private void Start()
    {
        minR = -rotation;
        maxR = rotation;
    }

    private void Update()
    {
        if (stick.Vertical() != 0)
        {
            float yRotation = -stick.Vertical() * sensitivity;
            // Example: Vertical 0.5 gives -20, which is kept when rotation is 30; Vertical 1 gives
            // -40, which is clamped to -30.
            yRotation = Mathf.Clamp(yRotation, minR, maxR);
            transform.localEulerAngles = new Vector3(yRotation, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
    }
}
