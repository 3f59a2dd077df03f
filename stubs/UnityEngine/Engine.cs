// Stands in for the Unity engine (UnityEngine), which can't be had here: the members the game's
// scripts call, and the few that the host (example/) needs to load a scene and run its frames.
// Nothing is drawn or heard: log lines, sounds and opened links go to standard error, the player's log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A copy of the object and its components, named "name(Clone)", added to the scene.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components)
            {
                copy.components.Add(component.CopyFor(copy));
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Player.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>An active object of the scene by name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Player.scene.Find(o => o.activeSelf && o.name == name);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>Adds the component; the host, not this call, sends Awake and the other callbacks.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Player.waiting.RemoveAll(w => w.routine == routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// What Unity's player does between the scripts: it holds the loaded scene and the coroutines
    /// that wait for game time to pass, which the host resumes after each frame's Updates.
    /// </summary>
    public static class Player
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

        public static void NewScene()
        {
            scene.Clear();
            waiting.Clear();
        }

        public static void RunDueCoroutines()
        {
            foreach (var due in waiting.FindAll(w => w.at <= Time.time))
            {
                if (waiting.Remove(due))
                {
                    Resume(due.routine);
                }
            }
        }

        /// <summary>Runs the routine to its next yield and has it wait the seconds it asked for.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>Set by the host's frame loop.</summary>
        public static float deltaTime;
        /// <summary>Game time: the sum of the frames' deltaTime.</summary>
        public static float time;
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>There is no browser here: the address goes to the player's log.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public class Camera : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device here: the clip and the volume it would play at go to the log.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("PlayOneShot " + clip.name + " at volume " + volumeScale * AudioListener.volume);
        }
    }
}
