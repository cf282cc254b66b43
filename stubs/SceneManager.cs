// Plain stand-in for Unity's engine loop, not Unity: one scene, the messages of its behaviours, its frames and its clicks.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal static readonly List<GameObject> destroyed = new();

        // the example has made the objects and set their fields: Awake and OnEnable for the active ones, then the first frame
        public static void Load(params GameObject[] sceneRoots)
        {
            roots.AddRange(sceneRoots);
            foreach (var root in sceneRoots) Enable(root);
            Frame();
        }

        // empties the scene, so that a new one starts afresh
        public static void Clear()
        {
            roots.Clear();
            invokes.Clear();
            destroyed.Clear();
            Time.time = 0;
            Application.isQuitting = false;
        }

        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree);

        private static IEnumerable<GameObject> Tree(GameObject go) =>
            go.transform.children.ToList().SelectMany(child => Tree(child.gameObject)).Prepend(go);

        // an object that became active: Awake the first time, then OnEnable, down to its active children
        internal static void Enable(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken) { behaviour.awoken = true; behaviour.Call("Awake"); }
                behaviour.Call("OnEnable");
            }
            foreach (var child in go.transform.children.ToList()) Enable(child.gameObject);
        }

        public static void Frame()
        {
            // Time.time moves by Time.deltaTime once per Frame, not by the real time elapsed as in
            // Unity, so tests can step time exactly.
            Time.time += Time.deltaTime;
            var behaviours = Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) behaviour.Call("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.behaviour.Call(due.method);
            }
            foreach (var go in destroyed)
            {
                roots.Remove(go);
                go.transform.parent = null;
            }
            destroyed.Clear();
        }

        // a left click at a screen point: one frame with the button down
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.mouseDown = true;
            Frame();
            Input.mouseDown = false;
        }
    }
}
