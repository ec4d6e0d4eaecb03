/*
 * Tuning knob turned by dragging the mouse. One angle x, kept within min..max, drives the knob's
 * rotation, the slide of the cursor transformC and frequence. RadioManager reads frequence to pick
 * and fade stations, and reads clicked to know the knob is held.
 */
using UnityEngine;

public class TunePotard : MonoBehaviour
{
    [Header("Potard")]
    public bool clicked = false;
    public float min;
    public float max;
    [Header("Curseur")]
    public float frequence;
    public Transform transformC;
    public float minC;
    public float maxC;
    public float minFrequence;
    public float maxFrequence;

    private Vector3 lastMousePosition;
    private Vector3 mousePosition;

    private float x;

    private void Start()
    {
        // Cursor and frequence come from this starting angle exactly as they would from a drag.
        x = -100;
        transform.localRotation = Quaternion.Euler(x, -90, 90);
        transformC.localPosition = new Vector3(Mathf.Lerp(minC, maxC, Mathf.InverseLerp(min, max, x)), 0.5f, 0.5f);
        frequence = Mathf.Lerp(minFrequence, maxFrequence, Mathf.InverseLerp(min, max, x));
    }

    void OnMouseDown()
    {
        mousePosition = Input.mousePosition;
        clicked = true;
    }
    private void OnMouseDrag()
    {
        lastMousePosition = Input.mousePosition;

        // Horizontal drag as a fraction of screen width, doubled, so moving half the screen width
        // sweeps the full range.
        float distance = ((lastMousePosition.x - mousePosition.x) * 2) / Camera.main.pixelWidth;

        // Work in 0..1; Lerp clamps the sum, so x never leaves min..max.
        x = Mathf.InverseLerp(min, max, x);
        x += distance;
        x = Mathf.Lerp(min, max, x);

        transformC.localPosition = new Vector3(Mathf.Lerp(minC, maxC, Mathf.InverseLerp(min, max, x)), 0.5f, 0.5f);
        frequence = Mathf.Lerp(minFrequence, maxFrequence, Mathf.InverseLerp(min, max, x));

        transform.localRotation = Quaternion.Euler(x, -90, 90);
        // Reset the reference so each frame adds only its own movement.
        mousePosition = Input.mousePosition;
    }
    private void OnMouseUp()
    {
        clicked = false;
    }
}
