// Stands in for the Unity engine, which can't be had here: the phone's sensors, saved settings and
// Android bridge. The host sets what the sensors read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 acceleration;
        public static Gyroscope gyro = new Gyroscope();
    }

    public class Gyroscope
    {
        public bool enabled;
        public Vector3 userAcceleration;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope = true, supportsAccelerometer = true;
    }

    public static class Application
    {
        public static string loadedLevelName = "Game";
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out object value) && value is float f ? f : defaultValue;

        public static void SetFloat(string key, float value) => prefs[key] = value;
    }

    public delegate void AndroidJavaRunnable();

    // The phone's Java side: the activity runs what is posted to its UI thread; every other call is
    // printed with its class, method and arguments, where the phone would run it.
    public class AndroidJavaObject
    {
        // UnityPlayer.currentActivity; null stands for a phone where no activity can be had.
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)currentActivity : default;
        }

        public void Call(string methodName, params object[] args)
        {
            if (this == currentActivity && methodName == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
            else
                CallStatic(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("Java: " + className + "." + methodName + "(" + string.Join(", ", args.Select(Java)) + ")");
        }

        // A Java argument: an object by its class, an array written out, a number with its type.
        static string Java(object arg)
        {
            if (arg is AndroidJavaObject javaObject)
                return javaObject.className;
            if (arg is long[] array)
                return "long[] {" + string.Join(", ", array) + "}";
            return (arg is int ? "int " : "") + arg;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
