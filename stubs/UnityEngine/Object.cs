// Stand-in for the Unity engine, not Unity itself: the objects, components and coroutines that
// src/ uses, run by the frame loop in Host.cs. Positions are world positions: a parent does not
// move its children.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;

        // A destroyed object compares equal to null, as the scripts expect of the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsGone();
            bool bNull = (object)b == null || b.IsGone();
            return (aNull || bNull) ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal virtual bool IsGone()
        {
            return gone;
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original, null);
            Host.Say("shown: " + copy.name);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Copies the object with its children and components, field values included. The copies'
        // scripts start on the next frame.
        static GameObject Copy(GameObject original, Transform parent)
        {
            // Field values are copied shallowly. A copied script that referred to the original's
            // own children or components still refers to those originals, unlike Unity, which
            // points such references at the copies.
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.components.Clear();
            foreach (Component part in original.components)
            {
                Component c = (Component)part.MemberwiseClone();
                c.gameObject = copy;
                copy.components.Add(c);
                if (c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).started = false;
                    ((MonoBehaviour)c).routines = new List<Coroutine>();
                }
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        // Carried out at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only whole objects can be destroyed here. A component argument fails the cast and
            // throws, whereas Unity removes just that component.
            Host.dying.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        // The objects of the open scene and those kept from earlier ones, in the order they came.
        public static List<GameObject> scene = new List<GameObject>();

        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                Host.Say((value ? "shown: " : "hidden: ") + name);
            }
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                    return (T)c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            // A RectTransform takes the place of the plain Transform.
            if (c is Transform)
            {
                components.Remove(transform);
                transform = c as Transform;
            }
            components.Add(c);
            return c;
        }

        // Calls the named method on each script of this object, as the engine does for its
        // messages (Start, Update, OnMouseDown...) and a button for its handler.
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour)
                    ((MonoBehaviour)c).Call(methodName, args);
            }
        }

        public static GameObject Find(string name)
        {
            // This matches the exact name only. Unity also reads a name containing '/' as a path
            // through parents, which this stub does not.
            return scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal override bool IsGone()
        {
            return gameObject.gone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)Call(methodName));
            c.name = methodName;
            return c;
        }

        // Runs the routine to its first yield at once; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            if (c.Step())
                routines.Add(c);
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(c => c.name == methodName);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A script without the method is skipped silently, whereas Unity's SendMessage reports
            // a missing receiver as an error by default.
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Coroutines end with their object, destroyed or inactive.
        internal void Resume()
        {
            if (IsGone() || !gameObject.activeInHierarchy)
                routines.Clear();
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.Due() && routines.Contains(c) && !c.Step())
                    routines.Remove(c);
            }
        }
    }

    public class Coroutine
    {
        internal string name;
        IEnumerator routine;
        double until;
        int frame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // Runs to the next yield: a WaitForSeconds holds the routine for that much scaled time, any
        // other yield until the next frame.
        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // A yielded Coroutine is not waited for: the caller resumes on the next frame, unlike
            // Unity, which holds it until that coroutine ends.
            until = Host.clock + (wait == null ? 0 : wait.seconds);
            frame = Host.frame + 1;
            return true;
        }

        internal bool Due()
        {
            return Host.frame >= frame && Host.clock + 1e-6 >= until;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        internal List<Transform> children = new List<Transform>();
        Transform up;

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return up; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent)
        {
            if (up != null)
                up.children.Remove(this);
            up = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Moves along the object's own axes. Only the turn about y is taken into account.
        public void Translate(Vector3 translation)
        {
            double yaw = eulerAngles.y * System.Math.PI / 180;
            float cos = (float)System.Math.Cos(yaw);
            float sin = (float)System.Math.Sin(yaw);
            position += new Vector3(translation.x * cos + translation.z * sin, translation.y, translation.z * cos - translation.x * sin);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-System.Math.Atan2(d.y, flat) * 180 / System.Math.PI), (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
        }
    }

    public class RectTransform : Transform
    {
    }
}
