// Stand-in for the Unity engine's player loop and services: Time, Debug, Application's log event,
// Resources, coroutines, UnityEvent, the scene manager and the inspector attributes. Frames is
// the small frame driver that the example host and the tests call in place of the engine: each
// frame runs Start, FixedUpdate with one physics step, Update, the coroutines and LateUpdate, then
// the destructions that the frame asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float time { get; internal set; }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Report(object message, LogType type)
        {
            Console.WriteLine($"[{type}] {message}");
            logMessageReceived?.Invoke(message?.ToString(), "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Report(message, LogType.Log);
        public static void LogWarning(object message) => Application.Report(message, LogType.Warning);
        public static void LogError(object message) => Application.Report(message, LogType.Error);
        public static void LogException(Exception exception) => Application.Report(exception, LogType.Exception);
    }

    public static class Resources
    {
        /// <summary>Every live object of the type: scene objects, inactive ones and loaded assets.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live<T>().ToArray();
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        /// <summary>Moves the routine on unless what it yielded still waits; false once it has ended.</summary>
        internal bool Step() => routine.Current is CustomYieldInstruction wait && wait.keepWaiting || routine.MoveNext();
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public static class Frames
    {
        public static void Advance(int count = 1)
        {
            for (int i = 0; i < count; i++) Step();
        }

        static void Step()
        {
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            var behaviours = Object.Live<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b.Runs && !b.started))
            {
                b.started = true;
                b.SendMessage("Start");
            }
            Send(behaviours, "FixedUpdate");
            foreach (var rigidbody in Object.FindObjectsOfType<Rigidbody>()) rigidbody.Step(Time.fixedDeltaTime);
            Send(behaviours, "Update");
            foreach (var b in behaviours.Where(b => b.Runs && b.started))
            {
                foreach (var coroutine in b.coroutines.ToList())
                {
                    bool running;
                    try { running = coroutine.Step(); }
                    catch (Exception e) { Debug.LogException(e); running = false; }
                    if (!running) b.coroutines.Remove(coroutine);
                }
            }
            Send(behaviours, "LateUpdate");
            Object.FlushDestroyed();
        }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var b in behaviours.Where(b => b.Runs && b.started)) b.SendMessage(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Unloads the scene's objects but those kept by DontDestroyOnLoad, then reports the new scene.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var go in Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null && !go.keepOnLoad)) Object.Destroy(go);
            Object.FlushDestroyed();
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
