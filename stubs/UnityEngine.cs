// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt here: only the
// members that src/ uses, with no scene, rendering, physics or sound. Whoever plays the engine's
// part fills the inspector values, sets the mouse and the camera, and sends the messages.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public Transform transform { get; } = new Transform();

        // Calls this component's method of that name, private ones too, if it has one.
        public void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }

    public class Transform
    {
        public Quaternion rotation;
        public Quaternion localRotation;
        public Vector3 localPosition;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Keeps the Euler angles it was made from.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float InverseLerp(float a, float b, float value)
        {
            return a != b ? Clamp((value - a) / (b - a), 0, 1) : 0;
        }
    }

    // Makes no sound: Play only marks the source as playing.
    public class AudioSource
    {
        public float volume;
        public float pitch;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public class Camera
    {
        public static Camera main;
        public int pixelWidth;
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
