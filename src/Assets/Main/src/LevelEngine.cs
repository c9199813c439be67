using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src
{
    /// <summary>
    /// Plays one board of numbered tiles.
    /// </summary>
    public class LevelEngine : MonoBehaviour
    {
        public readonly Signal SignalGameOver = new Signal();
        public readonly Signal<int> SignalScoreChanged = new Signal<int>();
        public readonly Signal SignallevelInitialized = new Signal();
    }
}
