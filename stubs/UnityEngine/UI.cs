// Stand-in for the Unity engine's UI and media: UnityEvent, Button, Image, Text, EventTrigger,
// Sprite, Texture2D, AudioClip, AudioSource and ParticleSystem. Written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (var l in _listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> delegates = new List<Entry>();

        /// <summary>What the event system does when the pointer acts on this object.</summary>
        public void Trigger(EventTriggerType type)
        {
            foreach (var e in delegates.ToArray())
                if (e.eventID == type) e.callback.Invoke(new BaseEventData());
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IDescribed
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public string Describe() => "(button)";
    }

    public class Image : Behaviour, IDescribed
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public string Describe() => "[" + (sprite ? sprite.name : "") + (color.a < 1 ? $" alpha {color.a:0.00}" : "") + "]";
    }

    public class Text : Behaviour, IDescribed
    {
        public string text { get; set; } = "";
        public string Describe() => "\"" + text + "\"";
    }
}

namespace UnityEngine
{
    /// <summary>A blank placeholder picture, known by its name.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { name = texture ? texture.name : "" };
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A placeholder sound, known by its name.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        /// <summary>The source has no clip of its own here, so there is nothing to print.</summary>
        public void Play() { }

        /// <summary>Prints the clip played, unless muted.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute && clip) Engine.Print("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component { }
}
