// Stand-in for UnityEngine.UI: Text, Image, RawImage, Button, ScrollRect, GridLayoutGroup (Unity isn't available here).
// Nothing is drawn; the components keep what the scripts set, a Button answers a click, a ScrollRect follows drags.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    // Dragging moves content by the pointer's delta; let go, it glides on at its velocity, slowing down.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        public float decelerationRate = 0.135f;
        public Vector2 velocity;
        bool dragging;

        Vector2 Allowed(Vector2 v) => new Vector2(horizontal ? v.x : 0f, vertical ? v.y : 0f);

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
            velocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!dragging || content == null) return;
            Vector2 step = Allowed(eventData.delta);
            content.anchoredPosition += step;
            if (Time.unscaledDeltaTime > 0f) velocity = step / Time.unscaledDeltaTime;
        }

        public void OnEndDrag(PointerEventData eventData) => dragging = false;

        void LateUpdate()
        {
            if (dragging || content == null || velocity == Vector2.zero) return;
            float dt = Time.unscaledDeltaTime;
            content.anchoredPosition += velocity * dt;
            velocity *= (float)Math.Pow(decelerationRate, dt);
            if (velocity.sqrMagnitude < 1f) velocity = Vector2.zero;
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
