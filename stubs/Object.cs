// Plain stand-in for the Unity engine, not Unity: the objects of a scene, with only the members that the game and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // clones a prefab with its components into the scene
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            // Copies the original's own components shallowly and leaves out its children, unlike
            // Unity, which clones the whole hierarchy.
            var clone = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
            foreach (var component in original.components.Where(c => c is not Transform))
                clone.Add((Component)component.MemberwiseClone());
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.parent = parent;
            if (parent == null) SceneManager.roots.Add(clone);
            SceneManager.Enable(clone);
            return clone;
        }

        // the object goes, with its children, at the end of the frame
        public static void Destroy(GameObject obj) => SceneManager.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        // every object of this game lies on one UI canvas, so each has a RectTransform
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        /// <summary>
        /// A parentless object counts as active only once it is among SceneManager's roots, unlike
        /// Unity, where a new GameObject is in the active scene at once.
        /// </summary>
        public bool activeInHierarchy => activeSelf &&
            (transform.parent == null ? SceneManager.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was) SceneManager.Enable(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => SceneManager.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);

        // Unity finds its messages by name, private ones too
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> children = new();
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    // on a screen-space overlay canvas: position is the pivot's point on screen
    public class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    public static class RectTransformUtility
    {
        // overlay canvas: the point relative to the pivot
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public class Camera : Component
    {
        // the scene has no camera: its canvas is an overlay
        public static Camera main => null;
    }

    public class AudioClip : Object { }

    // the sound device's stand-in: a clip played is a line printed
    public class AudioSource : Component
    {
        public float pitch { get; set; } = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(FormattableString.Invariant($"Sound: {clip.name} (pitch {pitch:0.00})"));
    }

    public class Material : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; }
        public Sprite(Texture2D texture) => this.texture = texture;
    }

    public class Texture2D : Object
    {
        private readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
    }

    public class SerializeField : Attribute { }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
