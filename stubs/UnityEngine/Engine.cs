// Stands in for the Unity engine, which can't be had here: the scene's loop and its physics, with no
// renderer and no collision detection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The host's part: starts a scene and runs it in steps of 0.02 s of engine time.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
        static double time;

        public static void NewScene()
        {
            objects.Clear();
            destroyAt.Clear();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Input.acceleration = Vector3.zero;
            Input.gyro = new Gyroscope();
        }

        public static void Run(float seconds)
        {
            for (int step = 0; step < Math.Round(seconds / 0.02f); step++)
            {
                // Update gets the fixed 0.02 too; in Unity only FixedUpdate sees the fixed step
                // and Update gets the frame's own time.
                Time.deltaTime = 0.02f;
                foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Message("Start", null);
                }
                // Bodies move before FixedUpdate here, while Unity runs FixedUpdate first, so a
                // force added in FixedUpdate moves a body one step later than in Unity.
                foreach (Rigidbody body in Live<Rigidbody>())
                    body.Step();
                foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                    behaviour.Message("FixedUpdate", null);
                foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                    behaviour.Message("Update", null);
                time += 0.02;
                foreach (GameObject go in destroyAt.Where(due => due.Value <= time + 1e-9).Select(due => due.Key).ToList())
                    Destroy(go, 0);
            }
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        internal static void Destroy(GameObject go, float t)
        {
            if (t > 0)
            {
                destroyAt[go] = time + t;
                return;
            }
            destroyAt.Remove(go);
            go.transform.parent = null;
            Remove(go);
        }

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum ForceMode
    {
        Force
    }

    public class Rigidbody : Component
    {
        Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            this.force += force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        // One physics step of a body of mass 1: gravity and the forces added since the last step
        // change its velocity, which moves it.
        internal void Step()
        {
            velocity += (Physics.gravity + force) * Time.deltaTime;
            force = Vector3.zero;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class Collider : Component
    {
    }
}
