// Plain stand-in for Unity's UI, events and TextMeshPro, not Unity: only the members that the game and the example call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1;
        public Material material { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Component
    {
        public string text { get; set; }
    }

    // the scene's buttons: a click calls what the scene wired
    public class Button : Component, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick { get; } = new();
        /// <summary>
        /// Fires onClick with no check that the button is active or interactable, unlike Unity's
        /// Button, which then ignores the click.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { }
}
