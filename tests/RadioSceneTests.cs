/*
 * Builds the radio scene by hand for each test: the field initializers and the constructor wire
 * the manager, the two knobs and the view, then send Start to the knobs. Drag presses, moves and
 * releases the mouse on one knob, Frame sends Update to the manager and then the view, and
 * Stations adds stations with fresh sources. The asserts read back the knob angle, the needle, the
 * frequency, the volumes and the view angle.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the mouse and the camera, run one after another.
public class RadioSceneTests
{
    private readonly RadioManager manager = new RadioManager { pas = 1, mainVolume = 1, noise = new AudioSource(), radios = new List<Radio>() };
    private readonly VolumePotard volume = new VolumePotard { min = -150, max = 150, gap = 30, click = new AudioSource() };
    private readonly TunePotard tune = new TunePotard { min = -150, max = 150, transformC = new Transform(), minC = -0.4f, maxC = 0.4f, minFrequence = 87.5f, maxFrequence = 108, frequence = 90.9f };
    private readonly RotateWithMousePosition view = new RotateWithMousePosition { min = -30, max = 30 };

    /// <summary>
    /// Start goes only to the two knobs; the manager and the view only ever get Update, through
    /// Frame.
    /// </summary>
    public RadioSceneTests()
    {
        Camera.main = new Camera { pixelWidth = 800 };
        manager.volumePotard = volume;
        manager.tunePotard = tune;
        volume.radioManager = manager;
        view.radioManager = manager;
        tune.SendMessage("Start");
        volume.SendMessage("Start");
    }

    private static void Mouse(float x)
    {
        Input.mousePosition = new Vector3(x, 0, 0);
    }

    /// <summary>
    /// One OnMouseDrag, sent at the target position, sits between press and release, so each drag
    /// moves the knob in a single step.
    /// </summary>
    private static void Drag(MonoBehaviour knob, float from, float to)
    {
        Mouse(from);
        knob.SendMessage("OnMouseDown");
        Mouse(to);
        knob.SendMessage("OnMouseDrag");
        knob.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Only the manager and the view get Update; the knobs change only through the mouse messages.
    /// </summary>
    private void Frame()
    {
        manager.SendMessage("Update");
        view.SendMessage("Update");
    }

    /// <summary>
    /// Each returned source sits at the same index as its frequency, so a test can pick a station
    /// by its argument position.
    /// </summary>
    private AudioSource[] Stations(params float[] frequences)
    {
        var sources = new AudioSource[frequences.Length];
        for (int i = 0; i < frequences.Length; i++)
        {
            sources[i] = new AudioSource();
            manager.radios.Add(new Radio { frequence = frequences[i], radio = sources[i] });
        }
        return sources;
    }

    [Fact]
    public void Tuning_turns_the_knob_moves_the_needle_and_sets_the_frequence_together()
    {
        Drag(tune, 400, 500);

        // A 100-pixel drag should move all three ranges by the same fraction: the knob to -150 +
        // 300 × 5/12 = -25, the needle to about -0.067 and the frequency to about 96.04.
        float fraction = 5f / 12;
        Assert.Equal(fraction, Mathf.InverseLerp(-150, 150, tune.transform.localRotation.eulerAngles.x), 4);
        Assert.Equal(fraction, Mathf.InverseLerp(-0.4f, 0.4f, tune.transformC.localPosition.x), 4);
        Assert.Equal(fraction, Mathf.InverseLerp(87.5f, 108, tune.frequence), 4);

        // Dragging across the whole 800-pixel width stops the frequency at maxFrequence.
        Drag(tune, 0, 800);
        Assert.Equal(108, tune.frequence);
    }

    [Fact]
    public void Volume_snaps_on_and_off_near_min_with_a_click_then_follows_the_knob()
    {
        // The initializer gave mainVolume 1, yet after the constructor's Start calls it is
        // expected to read 0.
        Assert.Equal(0, manager.mainVolume);

        // A 10-pixel nudge off the minimum is expected to jump the knob a full gap, to -150 + 30,
        // with a click at pitch 0.9.
        Drag(volume, 400, 410);
        Assert.Equal(-120, volume.transform.localRotation.eulerAngles.x, 3);
        Assert.Equal(0.9f, volume.click.pitch);
        Assert.True(volume.click.isPlaying);

        // Clearing the flag lets the next assert see a fresh click rather than the one before.
        volume.click.isPlaying = false;
        Drag(volume, 410, 400);
        Assert.Equal(-150, volume.transform.localRotation.eulerAngles.x);
        Assert.Equal(0, manager.mainVolume);
        Assert.Equal(1.1f, volume.click.pitch);
        Assert.True(volume.click.isPlaying);

        // A 160-pixel drag is expected to leave mainVolume at 0.4.
        Drag(volume, 400, 560);
        Assert.Equal(0.4, manager.mainVolume, 3);
    }

    [Fact]
    public void Station_crossfades_with_the_noise_in_its_band_and_only_noise_plays_outside()
    {
        AudioSource station = Stations(100)[0];
        manager.mainVolume = 1;

        tune.frequence = 99.5f;
        Frame();
        // With mainVolume 1, the station's volume is one minus the distance to its frequency: 0.5
        // away gives 0.5, and 0.3 away below gives 0.7.
        Assert.Equal(0.5, station.volume, 3);
        Assert.Equal(0.44, manager.noise.volume, 2);

        // Right of the centre the crossfade mirrors the left.
        tune.frequence = 100.3f;
        Frame();
        Assert.Equal(0.7, station.volume, 3);
        Assert.Equal(0.22, manager.noise.volume, 2);

        tune.frequence = 95;
        Frame();
        Assert.Equal(0, station.volume);
        Assert.Equal(1, manager.noise.volume);
    }

    [Fact]
    public void The_nearest_station_plays_whatever_the_list_order()
    {
        AudioSource[] stations = Stations(100, 87.5f, 95.5f, 104);
        manager.mainVolume = 1;
        tune.frequence = 99.5f;

        for (int frame = 0; frame < 2; frame++)
        {
            Frame();
            Assert.Equal(0.5, stations[0].volume, 3);
            Assert.Equal(0.44, manager.noise.volume, 2);
            Assert.Equal(0, stations[1].volume + stations[2].volume + stations[3].volume);
        }

        // Each frame searches afresh, even once a station nearer than the new one was chosen.
        tune.frequence = 104.6f;
        Frame();
        Assert.Equal(0.4, stations[3].volume, 3);
    }

    [Fact]
    public void Exactly_on_a_station_it_plays_at_main_volume_with_no_noise()
    {
        AudioSource station = Stations(87.5f)[0];
        manager.mainVolume = 0.8f;
        // At 90.9 the only station, 87.5, is 3.4 away, so the noise alone plays, at mainVolume.
        Frame();
        Assert.Equal(0.8f, manager.noise.volume);

        // Dragging 400 pixels to the left clamps the frequency at minFrequence, exactly on the
        // station.
        Drag(tune, 400, 0);
        Frame();
        Assert.Equal(87.5f, tune.frequence);
        Assert.Equal(0.8f, station.volume);
        Assert.Equal(0, manager.noise.volume);
    }

    [Fact]
    public void The_view_follows_the_mouse_but_not_while_a_knob_is_held()
    {
        Stations(100);
        Mouse(0);
        Frame();
        // Mouse x 0 and the camera's 800-pixel width map to the view's min and max.
        Assert.Equal(-30, view.transform.rotation.eulerAngles.y);
        Mouse(800);
        Frame();
        Assert.Equal(30, view.transform.rotation.eulerAngles.y);

        tune.SendMessage("OnMouseDown");
        Mouse(400);
        Frame();
        Assert.False(manager.canMove);
        Assert.Equal(30, view.transform.rotation.eulerAngles.y);

        tune.SendMessage("OnMouseUp");
        Frame();
        // Once the knob is released, the view catches up with the mouse, and 400 pixels is
        // mid-screen, so the angle is 0.
        Assert.Equal(0, view.transform.rotation.eulerAngles.y);
    }
}
