// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a file, and the parts that stand
// for a device (sound, animation, drawing, the log), which play and draw nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in memory; Save writes the file that PLAYERPREFS_PATH names (playerprefs.txt if unset).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";

        static Dictionary<string, object> All
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                            prefs[line[0]] = line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)int.Parse(line[2]);
                }
                return prefs;
            }
        }

        internal static void Unload()
        {
            prefs = null;
        }

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key) => All.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => All.TryGetValue(key, out var v) && v is float f ? f : 0;

        public static void SetInt(string key, int value)
        {
            All[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            All[key] = value;
        }

        /// <summary>
        /// Changes reach the file only through Save; Unity also writes them when the application
        /// quits, but quitting here writes nothing.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, All.Select(p => p.Key + "\t" +
                (p.Value is float f ? "float\t" + f.ToString("R", CultureInfo.InvariantCulture) : "int\t" + p.Value)));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        /// <summary>A clone draws with a material of its own, as Unity's renderer.material gives.</summary>
        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
