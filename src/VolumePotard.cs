/*
 * Volume knob turned by dragging the mouse. Its angle x, within min..max, sets
 * RadioManager.mainVolume from 0 at min to 1 at max. Just above min it snaps with a click sound,
 * so the knob is either off or at least gap above min.
 */
using UnityEngine;

public class VolumePotard : MonoBehaviour
{
    public RadioManager radioManager;

    [Space]
    public bool clicked = false;
    public float min;
    public float max;
    public float gap;
    public AudioSource click;

    private Vector3 lastMousePosition;
    private Vector3 mousePosition;

    private float x;

    private void Start()
    {
        // Starts silent with the knob at min.
        radioManager.mainVolume = 0;

        x = min;
        transform.localRotation = Quaternion.Euler(min, -90, 90);
    }

    void OnMouseDown()
    {
        mousePosition = Input.mousePosition;
        clicked = true;
    }
    private void OnMouseDrag()
    {
        lastMousePosition = Input.mousePosition;

        float distance = ((lastMousePosition.x - mousePosition.x) * 2) / Camera.main.pixelWidth;

        x = Mathf.InverseLerp(min, max, x);
        x += distance;
        x = Mathf.Lerp(min, max, x);

        // Detent: e.g. with min 0 and gap 10, landing at 4 snaps to 10 when turning up and to 0
        // when turning down; x exactly at min is left alone.
        if (x < min + gap && x != min)
        {
            if (distance > 0)
            {
                x = min+gap;
                click.pitch = 0.9f;
                click.Play();
            }
            else if (distance < 0)
            {
                x = min;
                click.pitch = 1.1f;
                click.Play();
            }
        }

        transform.localRotation = Quaternion.Euler(x, -90, 90);

        radioManager.mainVolume = Mathf.InverseLerp(min, max, x);

        mousePosition = Input.mousePosition;
    }
    private void OnMouseUp()
    {
        clicked = false;
    }
}
