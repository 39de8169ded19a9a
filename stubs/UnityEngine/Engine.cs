// Stand-in for the Unity engine, not Unity itself: the values, parts and services that src/
// calls. Nothing is rendered or heard: a part that would show or sound prints a line instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Ray
    {
        internal Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public class SerializeField : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Say("sound: " + gameObject.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Host.Say("sound off: " + gameObject.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Host.Say("effect: " + gameObject.name);
        }
    }

    public class Animation : Behaviour
    {
        public void Play()
        {
            Host.Say("animation: " + gameObject.name);
        }
    }

    public class Collider : Behaviour
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        // The ray goes from the screen point straight ahead.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Screen coordinates are used as world x and y unchanged, with no projection and no
            // stored direction, unlike Unity, which casts the ray through the camera's view.
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    // The device camera is not rebuilt: opening and closing it print a line.
    public class WebCamTexture
    {
        public void Play()
        {
            Host.Say("camera: on");
        }

        public void Stop()
        {
            Host.Say("camera: off");
        }
    }

    public static class Physics
    {
        // The nearest active collider ahead of the ray whose x-y box, position ± localScale / 2,
        // holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (GameObject g in GameObject.scene)
            {
                Collider c = g.GetComponent<Collider>();
                Transform t = g.transform;
                if (c == null || !c.enabled || !g.activeInHierarchy || t.position.z < ray.origin.z
                    || Math.Abs(ray.origin.x - t.position.x) > t.localScale.x / 2
                    || Math.Abs(ray.origin.y - t.position.y) > t.localScale.y / 2)
                    continue;
                if (hitInfo.transform == null || t.position.z < hitInfo.point.z)
                {
                    hitInfo.transform = t;
                    hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, t.position.z);
                }
            }
            return hitInfo.transform != null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run, unlike Unity, which keeps them on the device
        /// between runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Host.Say("stored: " + key + " = " + value);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Application
    {
        public static string companyName = "";
        public static string productName = "";
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data")).FullName;

        public static void OpenURL(string url)
        {
            Host.Say("url: " + url);
        }

        // The renderer is not rebuilt: the shot is a placeholder file.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllText(path, "screenshot placeholder");
            Host.Say("screenshot: " + path);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>
        /// This is a plain field that the host writes, unlike Unity, where mousePosition is
        /// read-only and follows the device.
        /// </summary>
        public static Vector3 mousePosition;
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static float Range(float min, float max)
        {
            // The maximum is never returned, since NextDouble stays below 1, whereas Unity's float
            // Range can return it.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Say("log: " + message);
        }
    }
}
