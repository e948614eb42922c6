// Stands in for the Unity engine, which can't be had here: objects, components and the scene they join.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies a prefab with its children and components into the scene at the position.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied and the rotation is ignored; Unity also clones a
            // component with its object and applies the rotation.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            // The object leaves the scene at once when t is 0, where Unity waits until the frame's
            // updates end; a component makes this cast throw, where Unity removes just that
            // component.
            Engine.Destroy((GameObject)obj, t);
        }

        // The stand-in never unloads the scene, so every object is kept already.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Sends no OnEnable or OnDisable, as Unity would.
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Message("Awake", null);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { active = active };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            foreach (Component component in components)
                copy.Attach(component.Clone());
            return copy;
        }

        // An active object by name, or by a path such as "root/front/door" from a root object.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/', 2);
            GameObject found = Engine.objects.FirstOrDefault(go => go.name == path[0] && go.activeInHierarchy && (path.Length == 1 || go.transform.parent == null));
            if (path.Length > 1)
                found = found?.transform.Find(path[1])?.gameObject;
            return found != null && found.activeInHierarchy ? found : null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method no behaviour has is skipped silently, where Unity's default logs an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        // Calls the named method, of any access, as Unity sends its messages.
        internal void Message(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string part in n.Split('/'))
                found = found?.children.FirstOrDefault(child => child.name == part);
            return found;
        }
    }
}
