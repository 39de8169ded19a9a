// Stand-in for the Unity engine, not Unity itself: the frame loop and scene loading that the
// engine runs, for a host program that registers the scenes and feeds time. Whatever a player
// would see or hear prints one line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static bool building;
        internal static List<GameObject> dying = new List<GameObject>();
        internal static int frame;
        internal static double clock;

        public static void Register(string scene, Action builder)
        {
            builders[scene] = builder;
        }

        // A scene's own setup stays silent.
        internal static void Say(string line)
        {
            if (!building)
                Console.WriteLine(line);
        }

        // Ends every object that DontDestroyOnLoad does not keep, then builds the named scene.
        public static void Load(string scene)
        {
            Say("scene: " + scene);
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                if (g.transform.parent == null && !g.kept)
                    Kill(g);
            }
            building = true;
            builders[scene]();
            building = false;
        }

        // Ends every object, kept ones too, as closing the game does.
        public static void Quit()
        {
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                if (g.transform.parent == null)
                    Kill(g);
            }
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            g.transform.SetParent(null);
            g.gone = true;
            GameObject.scene.Remove(g);
            g.SendMessage("OnDestroy");
        }

        // One frame: Start once on the scripts of active objects, Update, the coroutines that are
        // due, then the objects destroyed in the frame and a scene that was asked for. Tells whether
        // a scene was loaded.
        public static bool Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour s in scripts)
            {
                if (!s.started && Live(s))
                {
                    s.started = true;
                    s.Call("Start");
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (s.started && Live(s))
                    s.Call("Update");
            }
            foreach (MonoBehaviour s in Scripts())
            {
                s.Resume();
            }
            foreach (GameObject g in dying.ToArray())
            {
                if (!g.gone)
                    Kill(g);
            }
            dying.Clear();
            string next = SceneManager.pending;
            SceneManager.pending = null;
            if (next != null)
                Load(next);
            return next != null;
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour s)
        {
            return s.enabled && !s.IsGone() && s.gameObject.activeInHierarchy;
        }
    }
}
