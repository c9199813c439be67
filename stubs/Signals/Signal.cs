// Stand-in for the signals of the strange framework: listeners that stay, listeners that hear one
// dispatch, and Dispatch. Written from the game's callers.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private readonly List<Action> _listeners = new List<Action>();
        private readonly List<Action> _once = new List<Action>();

        public void AddListener(Action callback) => _listeners.Add(callback);
        public void AddOnce(Action callback) => _once.Add(callback);
        public void RemoveListener(Action callback) { _listeners.Remove(callback); _once.Remove(callback); }

        public void Dispatch()
        {
            var once = _once.ToArray();
            _once.Clear();
            foreach (var l in _listeners.ToArray()) l();
            foreach (var l in once) l();
        }
    }

    public class Signal<T>
    {
        private readonly List<Action<T>> _listeners = new List<Action<T>>();
        private readonly List<Action<T>> _once = new List<Action<T>>();

        public void AddListener(Action<T> callback) => _listeners.Add(callback);
        public void AddOnce(Action<T> callback) => _once.Add(callback);
        public void RemoveListener(Action<T> callback) { _listeners.Remove(callback); _once.Remove(callback); }

        public void Dispatch(T type1)
        {
            var once = _once.ToArray();
            _once.Clear();
            foreach (var l in _listeners.ToArray()) l(type1);
            foreach (var l in once) l(type1);
        }
    }
}

namespace strange.extensions.mediation.impl
{
    // The game imports this namespace (LevelScreenView) and uses nothing from it; a namespace
    // exists for a reference only through a type.
    internal static class Mediation { }
}
