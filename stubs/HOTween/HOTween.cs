// Stand-in for the HOTween tweening library: To and From tween Vector3, Vector2, float and int
// properties or fields of any object over the engine's frames, with ease, delay, OnUpdate and
// OnComplete (with and without parms). Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// Only four ease types here; HOTween itself also has In and InOut forms and more curves.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuad, EaseOutSine, EaseOutBack }

    public class TweenEvent
    {
        public object[] parms { get; internal set; }
    }

    public class TweenParms
    {
        internal readonly List<(string name, object value)> props = new List<(string, object)>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal TweenDelegate.TweenCallback onUpdate, onComplete;
        internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
        internal object[] onCompleteParms;

        public TweenParms Prop(string p_propName, object p_endVal) { props.Add((p_propName, p_endVal)); return this; }
        public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
        public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function) { onUpdate = p_function; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
        {
            onCompleteWParms = p_function;
            onCompleteParms = p_funcParms;
            return this;
        }
    }

    public class Tween
    {
        private class Channel { public MemberInfo member; public Type type; public object from, to; }

        internal readonly object target;
        private readonly float _duration;
        private readonly TweenParms _parms;
        private readonly List<Channel> _channels = new List<Channel>();
        private float _elapsed;
        private bool _begun;

        internal Tween(object target, float duration, TweenParms parms, bool from)
        {
            this.target = target;
            _duration = duration;
            _parms = parms;
            foreach (var (name, value) in parms.props)
            {
                var member = (MemberInfo)target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? throw new ArgumentException($"{target.GetType().Name} has no property {name} to tween");
                var c = new Channel { member = member, type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType };
                if (from)
                {
                    // A From tween puts the target at the given value at once and goes back to where it was.
                    c.to = Get(c);
                    c.from = value;
                    Set(c, value);
                }
                else c.to = value;
                _channels.Add(c);
            }
            _begun = from;
        }

        private object Get(Channel c) => c.member is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)c.member).GetValue(target);

        private void Set(Channel c, object value)
        {
            if (c.type == typeof(int)) value = System.Convert.ToInt32(value);
            else if (c.type == typeof(float)) value = System.Convert.ToSingle(value);
            if (c.member is PropertyInfo p) p.SetValue(target, value);
            else ((FieldInfo)c.member).SetValue(target, value);
        }

        private static float Ease(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseOutBack:
                    const float s = 1.70158f;
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                default: return -t * (t - 2);
            }
        }

        private static object Lerp(object a, object b, float t)
        {
            switch (a)
            {
                case UnityEngine.Vector3 v: return v + ((UnityEngine.Vector3)b - v) * t;
                case UnityEngine.Vector2 v2: var d = (UnityEngine.Vector2)b; return new UnityEngine.Vector2(v2.x + (d.x - v2.x) * t, v2.y + (d.y - v2.y) * t);
                case int i: return (int)Math.Round(i + (System.Convert.ToSingle(b) - i) * t);
                default: float f = System.Convert.ToSingle(a); return f + (System.Convert.ToSingle(b) - f) * t;
            }
        }

        /// <summary>Moves the tween on; answers false once it is over.</summary>
        internal bool Step(float deltaTime)
        {
            if (target is UnityEngine.Object o && !o) return false;
            _elapsed += deltaTime;
            if (_elapsed < _parms.delay) return true;
            if (!_begun)
            {
                foreach (var c in _channels) c.from = Get(c);
                _begun = true;
            }
            float t = _duration <= 0 ? 1 : Math.Min(1, (_elapsed - _parms.delay + 1e-5f) / _duration);
            float e = t >= 1 ? 1 : Ease(_parms.ease, t);
            foreach (var c in _channels) Set(c, Lerp(c.from, c.to, e));
            _parms.onUpdate?.Invoke();
            if (t < 1) return true;
            _parms.onComplete?.Invoke();
            _parms.onCompleteWParms?.Invoke(new TweenEvent { parms = _parms.onCompleteParms });
            return false;
        }
    }

    public static class HOTween
    {
        private static List<Tween> _tweens = new List<Tween>();

        /// <summary>
        /// These return this stub's Tween, where the library's To and From return a Tweener.
        /// </summary>
        public static Tween To(object p_target, float p_duration, TweenParms p_parms) => Add(new Tween(p_target, p_duration, p_parms, false));
        public static Tween From(object p_target, float p_duration, TweenParms p_parms) => Add(new Tween(p_target, p_duration, p_parms, true));
        public static Tween From(object p_target, float p_duration, string p_propName, object p_fromVal) =>
            From(p_target, p_duration, new TweenParms().Prop(p_propName, p_fromVal));

        private static Tween Add(Tween t) { _tweens.Add(t); return t; }

        internal static void Clear() => _tweens = new List<Tween>();

        /// <summary>Called by the engine once a frame.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (var t in _tweens.ToList())
            {
                bool more;
                try { more = t.Step(deltaTime); }
                catch (Exception e) { UnityEngine.Engine.LogException(e is TargetInvocationException ti ? ti.InnerException : e); more = false; }
                if (!more) _tweens.Remove(t);
            }
        }
    }
}
