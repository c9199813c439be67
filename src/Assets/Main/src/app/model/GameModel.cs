using System.Collections.Generic;
using Assets.Main.src.app.storage;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    /// <summary>
    /// The game's state. Save keeps what outlives a run (sound, games played in total, unlocked
    /// sizes, best score) through LocalStorage, and Awake reads it back.
    /// </summary>
    public class GameModel : MonoBehaviour
    {
        public static GameModel Instance;

        private const string SaveKey = "GameModel";

        public string _currentLevelID;
        public int _currentScore;
        public int _currentMaxNumber;
        public int _maxScore;
        public int _gamesPlayed;
        public int _gamesPlayedTotal;
        public int _isSoundDesabled;

        // A lock value of 1 means the size is unlocked; 13 marks that every size is done.
        public int _level5Lock;
        public int _level6Lock;
        public int _level7Lock;
        public int _level8Lock;
        public int _level9Lock;
        public int _level10Lock;
        public int _level11Lock;
        public int _level12Lock;
        public int _level13Lock;

        private void Awake()
        {
            Instance = this;

            if (!LocalStorage.Instance.Exists(SaveKey))
                return;
            Dictionary<string, int> saved = LocalStorage.Instance.Get<Dictionary<string, int>>(SaveKey);
            _isSoundDesabled = saved["isSoundDesabled"];
            _gamesPlayedTotal = saved["gamesPlayedTotal"];
            _maxScore = saved["maxScore"];
            _level5Lock = saved["level5Lock"];
            _level6Lock = saved["level6Lock"];
            _level7Lock = saved["level7Lock"];
            _level8Lock = saved["level8Lock"];
            _level9Lock = saved["level9Lock"];
            _level10Lock = saved["level10Lock"];
            _level11Lock = saved["level11Lock"];
            _level12Lock = saved["level12Lock"];
            _level13Lock = saved["level13Lock"];
        }

        public void Save()
        {
            // One JSON object under one key, since LocalStorage keeps JSON objects and arrays.
            LocalStorage.Instance.Set(SaveKey, new Dictionary<string, int>
            {
                { "isSoundDesabled", _isSoundDesabled },
                { "gamesPlayedTotal", _gamesPlayedTotal },
                { "maxScore", _maxScore },
                { "level5Lock", _level5Lock },
                { "level6Lock", _level6Lock },
                { "level7Lock", _level7Lock },
                { "level8Lock", _level8Lock },
                { "level9Lock", _level9Lock },
                { "level10Lock", _level10Lock },
                { "level11Lock", _level11Lock },
                { "level12Lock", _level12Lock },
                { "level13Lock", _level13Lock }
            });
        }
    }
}
