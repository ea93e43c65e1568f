// Stand-in for the Unity engine, which can't be had here: only what the plugin, the example and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { HideAndDontSave }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;

        /// <summary>
        /// Here destruction is immediate: coroutines stop and OnDestroy runs at once, unlike Unity,
        /// which destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            MonoBehaviour.running.RemoveAll(r => r.owner.gameObject == gameObject);
            gameObject.components.ForEach(c => c.Send("OnDestroy"));
        }
    }

    public class Transform { public Transform parent; }

    public class GameObject : Object
    {
        public Transform transform = new();
        internal List<MonoBehaviour> components = [];

        public GameObject(string name) => this.name = name;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            // In this stub Start runs inside AddComponent, unlike Unity, which calls it before the
            // object's first Update.
            component.Send("Start");
            return component;
        }
    }

    public class WaitUntil(Func<bool> predicate)
    {
        internal bool Holds => predicate();
    }

    public class MonoBehaviour : Object
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine)> running = [];
        public GameObject gameObject;

        // Messages are found by name, private ones included.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) running.Add((this, routine));
        }

        // Plays one frame: each coroutine not held by a WaitUntil goes on to its next yield.
        public static void PlayFrame()
        {
            foreach (var r in running.ToList())
                if (!(r.routine.Current is WaitUntil wait && !wait.Holds) && !r.routine.MoveNext())
                    running.Remove(r);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string name) => sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single);
    }
}
