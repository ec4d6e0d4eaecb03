using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tunable station: the dial frequency it sits at and the source whose volume is driven.
/// </summary>
[System.Serializable]
public struct Radio
{
    public float frequence;
    public AudioSource radio;
}

public class RadioManager : MonoBehaviour
{
    public VolumePotard volumePotard;
    public TunePotard tunePotard;

    [Space]
    public List<Radio> radios;
    /// <summary>
    /// Half-width of each station's audible band; the station is silent at frequence ± pas and
    /// loudest at frequence.
    /// </summary>
    public float pas;
    [Space]
    public AudioSource noise;
    [Space]
    public float mainVolume;

    private float frequenceStart;
    private float frequenceMiddle;
    private float frequenceEnd;

    /// <summary>
    /// Read by RotateWithMousePosition; false while either knob is held so the view stops turning.
    /// </summary>
    public bool canMove = true;

    private float lastDistance = 1000;
    private Radio currentRadio;

    // Update is called once per frame
    void Update()
    {
        if (volumePotard.clicked || tunePotard.clicked)
        {
            if (canMove)
            {
                canMove = false;
            }
        }
        else
        {
            if (canMove == false)
            {
                canMove = true;
            }
        }

        lastDistance = 1000;
        foreach (Radio radio in radios)
        {
            // Every station is muted each frame, so at most the currentRadio chosen below is
            // heard.
            radio.radio.volume = 0;

            // The nearest station wins, whatever the list order.
            float distance = Mathf.Abs(tunePotard.frequence - radio.frequence);
            if (distance < lastDistance)
            {
                currentRadio = radio;

                frequenceStart = radio.frequence - pas;
                frequenceMiddle = radio.frequence;
                frequenceEnd = radio.frequence + pas;

                lastDistance = distance;
            }
        }

        // Inside the band the station and the noise crossfade, the centre going to the left-hand
        // branch; outside it only the noise plays.
        if (tunePotard.frequence > frequenceStart && tunePotard.frequence < frequenceEnd)
        {
            if (tunePotard.frequence > frequenceStart && tunePotard.frequence <= frequenceMiddle)
            {
                // Noise is already zero 0.1 before the centre; e.g. pas 1, centre 100, dial 99.5
                // gives noise about 0.44 and station 0.5.
                noise.volume = Mathf.Clamp(Mathf.InverseLerp(frequenceMiddle - 0.1f, frequenceStart, tunePotard.frequence), 0, mainVolume);
                // Both values are capped by mainVolume, so neither is louder than the volume knob.
                currentRadio.radio.volume = Mathf.Clamp(Mathf.InverseLerp(frequenceStart, frequenceMiddle, tunePotard.frequence), 0, mainVolume);
            }
            else if (tunePotard.frequence > frequenceMiddle && tunePotard.frequence < frequenceEnd)
            {
                noise.volume = Mathf.Clamp(Mathf.InverseLerp(frequenceMiddle + 0.1f, frequenceEnd, tunePotard.frequence), 0, mainVolume);
                currentRadio.radio.volume = Mathf.Clamp(Mathf.InverseLerp(frequenceEnd, frequenceMiddle, tunePotard.frequence), 0, mainVolume);
            }
        }
        else
        {
            noise.volume = mainVolume;
            currentRadio.radio.volume = 0;
        }
    }
}
