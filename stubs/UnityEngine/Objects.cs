// Stand-in for Unity's objects, components, behaviours and coroutines (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

        internal virtual void Remove() => destroyed = true;

        // A new object in the scene with a copy of each component and its field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                copy.Attach((Component)component.MemberwiseClone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public void SendMessage(string methodName)
        {
            if (!Send(methodName)) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Send(string message, object argument = null)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) received |= behaviour.Send(message, argument);
            return received;
        }

        internal override void Remove()
        {
            destroyed = true;
            Engine.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal override void Remove()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        /// <summary>
        /// This stub has no parents, so localPosition is the world position; in Unity it is
        /// relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// x and y are ignored and the angle is simply added about z; Unity turns about all three
        /// axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z + z);
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Calls the message method of that name, private ones too; false when there is none.
        internal bool Send(string message, object argument = null)
        {
            if (!messages.TryGetValue((GetType(), message), out var method))
                messages[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || destroyed) return false;
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
            return true;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object waitFor;
        double resumeAt;
        int steppedFrame = -1;
        Coroutine resumeWhenDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => !done && steppedFrame != Engine.frames && waitFor switch
        {
            WaitForSeconds _ => Engine.frames * (double)Engine.Step >= resumeAt - 1e-6,
            Coroutine other => other.done,
            _ => true,
        };

        // Runs to the next yield; a coroutine that waits on this one goes on as soon as it ends.
        internal void Step()
        {
            if (done) return;
            steppedFrame = Engine.frames;
            if (!routine.MoveNext())
            {
                done = true;
                resumeWhenDone?.Step();
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds wait) resumeAt = Engine.frames * (double)Engine.Step + wait.seconds;
            if (waitFor is Coroutine other)
            {
                if (other.done) Step();
                else other.resumeWhenDone = this;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
