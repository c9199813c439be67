/*
 * Stores values in Unity's PlayerPrefs as LitJson strings: Set serializes under a key, Get parses
 * a key's string back into the requested type, and Exists and Delete check or remove a key.
 */
using LitJson;
using UnityEngine;

namespace Assets.Main.src.app.storage
{
    public class LocalStorage : MonoBehaviour
    {
        public static LocalStorage Instance;

        private void Awake()
        {
            // Every Awake overwrites this static, so callers reach whichever instance woke last.
            Instance = this;
        }

        public void Set(string key, object value)
        {
            string jsonValue = JsonMapper.ToJson(value);

            PlayerPrefs.SetString(key, jsonValue);
        }

        public T Get<T>(string key)
        {           
            string value = PlayerPrefs.GetString(key);

            return JsonMapper.ToObject<T>(value);
        }

        public bool Exists(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void Delete(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
