// A stand-in for Unity: MonoBehaviour and the engine's player loop, which calls the scripts' Awake, Start, Update
// and OnGUI by reflection, as Unity does, and runs their coroutines on the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(string methodName) =>
            Player.Run(this, methodName, (IEnumerator)Player.Call(this, methodName));

        public void StopCoroutine(string methodName) =>
            Player.routines.RemoveAll(routine => routine.owner == this && routine.name == methodName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Reads a file URL; the stand-in decodes no image, so every texture is a blank placeholder named after the file.
    public class WWW : IDisposable
    {
        public Texture2D texture;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            texture = new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(path) };
        }

        // The stand-in holds no download to free.
        public void Dispose()
        {
        }
    }

    public static class Player
    {
        public const float FrameTime = 1f / 60;

        public static int frame;
        internal static float time;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<MonoBehaviour> started = new List<MonoBehaviour>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float resumeAt;
        }

        // A new, empty scene.
        public static void Load()
        {
            objects.Clear();
            routines.Clear();
            started.Clear();
            frame = 0;
            time = 0;
            GUI.skin = new GUISkin();
            GUI.tooltip = "";
            GUI.drawn.Clear();
            Input.keys.Clear();
            Input.lastKeys.Clear();
            Input.mousePosition = default;
            Input.mouseButton = Input.lastMouseButton = false;
            Input.mouseX = Input.mouseY = Input.scrollWheel = 0;
            RenderSettings.ambientLight = default;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                if (!gameObject.active) continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        // The scene starts playing: the whole scene exists, and every Awake runs.
        public static void Play()
        {
            foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "Awake");
        }

        public static void Frame()
        {
            GUI.drawn.Clear();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (started.Contains(behaviour)) continue;
                started.Add(behaviour);
                if (Call(behaviour, "Start") is IEnumerator steps) Run(behaviour, "Start", steps);
            }
            foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "Update");
            GUI.tooltip = "";
            // OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout and
            // repaint.
            foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "OnGUI");
            // Coroutines resume after OnGUI here; Unity resumes yield null and WaitForSeconds
            // after Update, before LateUpdate and OnGUI.
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.resumeAt <= time + FrameTime / 2) Step(routine);
            }
            frame++;
            time = frame * FrameTime;
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        // Runs the routine to its next yield; a WaitForSeconds resumes it on the frame clock, anything else next frame.
        private static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            // Time scale is ignored here; Unity scales WaitForSeconds by Time.timeScale.
            routine.resumeAt = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : time + FrameTime;
        }

        // Calls a magic method when the script has one; as in Unity, what it throws is logged and play goes on.
        internal static object Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                return method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
