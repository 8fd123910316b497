// Stand-in for Unity's UI and event system (not the real ones): plain state holders, and pointer
// events that a host hands to the handlers.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;

        /// <summary>A rough width: half the font size a character.</summary>
        public float preferredWidth => (text ?? string.Empty).Length * fontSize * 0.5f;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition;
    }

    public class GridLayoutGroup : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera enterEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>Screen points are taken in the rect's own plane: the point less the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
