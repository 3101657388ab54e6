// Stand-in for the Unity engine, written from the game's calls: UI parts, events and pointer handlers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent : ICopy
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        /// <summary>The host's click.</summary>
        public void Invoke()
        {
            foreach (Action call in listeners.ToArray()) call();
        }
        /// <summary>Listeners added at run time are not carried into a copy.</summary>
        public object Copy() => new UnityEvent();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        /// <summary>Active in the hierarchy and enabled.</summary>
        public bool IsActive() => isActiveAndEnabled;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public int pointerId;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
