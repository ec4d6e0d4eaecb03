/*
 * Yaws this object to follow the mouse's horizontal position, frozen while either radio knob is
 * held.
 */
using UnityEngine;

public class RotateWithMousePosition : MonoBehaviour
{
    public RadioManager radioManager;
    public float min;
    public float max;

    // Update is called once per frame
    void Update()
    {
        if (radioManager.canMove == false)
        {
            return;
        }

        // Lerp clamps, so the angle stays within min..max even with the cursor off screen.
        transform.rotation = Quaternion.Euler(0, Mathf.Lerp(min, max, Input.mousePosition.x / Camera.main.pixelWidth), 0);
    }
}
