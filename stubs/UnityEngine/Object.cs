// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour (not the engine): a
// destroyed object equals null, Destroy takes effect at the end of the frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.toDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object other)
        {
            // Here this is plain reference equality. Unity's Equals agrees with ==, so a destroyed
            // object equals null there.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool _active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            _active = value;
            Engine.Awaken(this);
        }

        internal void SetActiveSilently(bool value)
        {
            _active = value;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Host: the first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub. Unity throws instead.
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        /// <summary>Host: calls that method, public or private, on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Routine> _routines = new List<Routine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine(routine);
            _routines.Add(r);
            r.Step();
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            _routines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Routine r in _routines.ToArray())
            {
                if (r.Ready)
                {
                    r.Step();
                }
            }
            _routines.RemoveAll(r => r.done);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
    }

    /// <summary>One coroutine: resumes the frame after its last step, once a WaitForSeconds has passed
    /// in scaled time.</summary>
    sealed class Routine
    {
        readonly IEnumerator _steps;
        int _frame;
        float _until;
        internal bool done;

        internal Routine(IEnumerator steps)
        {
            _steps = steps;
        }

        internal bool Ready { get { return !done && _frame < Engine.frameCount && Time.time >= _until; } }

        internal void Step()
        {
            _frame = Engine.frameCount;
            done = !_steps.MoveNext();
            WaitForSeconds wait = done ? null : _steps.Current as WaitForSeconds;
            _until = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
