// Stands in for the Unity engine, which can't be had here: the camera, animator, renderers and
// audio, with Resources to load them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;

        public bool isPlaying { get; private set; }

        // The speaker's stand-in: prints what would sound.
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(name + " plays " + clip?.name + " at volume " + volume + ", pitch " + pitch);
        }

        public void Play(ulong delay) => Play();

        public void Stop() => isPlaying = false;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // The host's part: a prefab that Load answers under that path; it takes no part in the scene.
        public static void Register(string path, GameObject prefab)
        {
            Engine.Remove(prefab);
            prefabs[path] = prefab;
        }

        // A registered prefab, else the audio file Resources/<path>.wav beside the program, else null.
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out Object prefab))
                return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file))
                return null;
            // A plain WAV header holds the bytes a second at 28 and the data's size at 40.
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileName(path), length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
        }
    }
}
