// Stand-in for Unity's UI, events and event system: texts, images, buttons, input fields and a
// single pointer that the host moves (hover, drag, release). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>An exception in one listener is logged, and the others still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) Engine.Run(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        /// <summary>Where the pointer is, relative to the object it presses or drags.</summary>
        public Vector2 position;
        public GameObject pointerEnter;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour { }

    /// <summary>The one pointer: the host's hover, drag and release commands move it.</summary>
    public static class Pointer
    {
        static GameObject hovered, dragged;

        static void Each<T>(GameObject go, Action<T> action)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (T handler in go.GetComponents<T>()) Engine.Run(() => action(handler));
        }

        public static void Enter(GameObject go)
        {
            Exit();
            hovered = go;
            Each<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData { pointerEnter = go }));
        }

        public static void Exit()
        {
            GameObject was = hovered;
            hovered = null;
            Each<IPointerExitHandler>(was, h => h.OnPointerExit(new PointerEventData()));
        }

        /// <summary>Presses on the object and drags toward the given direction (degrees, counter-clockwise from the right).</summary>
        public static void Drag(GameObject go, float degrees)
        {
            dragged = go;
            double r = degrees * Math.PI / 180;
            Each<IDragHandler>(go, h => h.OnDrag(new PointerEventData { position = new Vector2((float)Math.Cos(r) * 100, (float)Math.Sin(r) * 100), pointerEnter = go }));
        }

        /// <summary>Lets the button go: a drag in progress ends.</summary>
        public static void Release()
        {
            GameObject was = dragged;
            dragged = null;
            Each<IEndDragHandler>(was, h => h.OnEndDrag(new PointerEventData()));
        }
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public static implicit operator Color32(Color c) => new Color32 { r = (byte)(c.r * 255), g = (byte)(c.g * 255), b = (byte)(c.b * 255), a = (byte)(c.a * 255) };
    }

    public class VertexHelper
    {
        public List<UIVertex> vertices = new List<UIVertex>();
        public List<int> indices = new List<int>();
        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => vertices.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) => indices.AddRange(new[] { idx0, idx1, idx2 });
    }

    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>The mesh, built as Unity's canvas builds it: when the graphic is enabled or changed.</summary>
        public VertexHelper mesh { get; private set; }

        void OnEnable() => SetVerticesDirty();

        public void SetVerticesDirty()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            mesh = vh;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        Sprite current;

        public Sprite sprite
        {
            get => current;
            set
            {
                current = value;
                if (isActiveAndEnabled) SetVerticesDirty();
            }
        }

        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public float fillAmount = 1;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string value = "";

        /// <summary>Setting it also sets the text component, which the scripts read.</summary>
        public string text
        {
            get => value;
            set
            {
                this.value = value ?? "";
                if (textComponent != null) textComponent.text = this.value;
            }
        }
    }
}
