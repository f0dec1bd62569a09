// Stand-in for Unity's engine services and built-in components that the game's scripts call: Time, Input,
// PlayerPrefs, Application, Resources, Debug, Camera, AudioClip, AudioSource, Rigidbody and Collider.
// Nothing is drawn or heard: an AudioSource prints the clip it plays, the speaker's stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.PressedFrame(key) == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.PressedFrame(key) == Time.frameCount - 1;
        }
    }

    /// <summary>
    /// Int, float and string values by key, kept in memory, read at first use from the file that the
    /// environment variable PLAYERPREFS names (else PlayerPrefs.txt in the working folder) and written back by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var parts = line.Split('\t');
                            values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                                : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture)
                                : (object)parts[2];
                        }
                    }
                }
                return values;
            }
        }

        // A missing key, or one that holds another type, gives the default, as in Unity.
        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(kind + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public enum SystemLanguage
    {
        English,
        Korean,
        Unknown
    }

    public static class Application
    {
        /// <summary>The player this game is built for.</summary>
        public static RuntimePlatform platform
        {
            // Always Android in this stub, whatever machine runs it; Unity reports the platform
            // the player actually runs on.
            get { return RuntimePlatform.Android; }
        }

        /// <summary>The language of the current UI culture, as LANG sets it.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                // The stub's enum names only English and Korean, so every other language gives
                // Unknown here, while Unity's enum names many more languages.
                if (!culture.IsNeutralCulture)
                {
                    culture = culture.Parent;
                }
                SystemLanguage language;
                return Enum.TryParse(culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object found;
            return Engine.resources.TryGetValue(path, out found) ? found : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// The aspect stays 16:9 unless a script sets it; Unity works it out from the screen or
        /// render target by default.
        /// </summary>
        public float aspect = 16f / 9f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            if (clip != null)
            {
                // isPlaying stays true until Stop is called, even for a clip that does not loop;
                // in Unity it turns false once such a clip ends.
                isPlaying = true;
                Console.WriteLine("♪ " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }
}
