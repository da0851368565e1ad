/*
 * Wraps PlayerPrefs reads, writes and deletes and mirrors each access into two static dictionaries
 * for inspection. Writes go to PrefDic as pending values. Reads go to SavedPrefDic unless the key
 * is pending, in which case the pending entry is refreshed. Save flushes PlayerPrefs, merges
 * PrefDic into SavedPrefDic and then clears PrefDic. Objects are stored as JSON strings through
 * fastJSON.
 */
using fastJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Engine
{
    public class LocalSettingHelper
    {

        /// <summary>
        /// Keys read or saved so far, each with the last value seen; nothing here removes entries
        /// from it.
        /// </summary>
        public static Dictionary<string, object> SavedPrefDic = new Dictionary<string, object>();
        public static Dictionary<string, object> PrefDic = new Dictionary<string, object>();

        public static void Save()
        {
            PlayerPrefs.Save();

            LogSave();
        }



        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);

            LogDeletePref(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();

            LogDeleteAllPref();
        }

        public static bool GetBool(string key)
        {
            // Any nonzero stored int reads as true. A missing key reads as 0, so it gives false.
            bool bRet = PlayerPrefs.GetInt(key) != 0;
            LogPref(key, bRet);
            return bRet;
        }
        public static bool GetBool(string key, bool defaultValue)
        {
            bool bRet = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
            LogPref(key, bRet);
            return bRet;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            // Bools are logged as 1 or 0 on write but as true or false on read.
            LogPref(key, value ? 1 : 0, true);
        }

        public static int GetInt(string key)
        {
            int val = PlayerPrefs.GetInt(key);
            LogPref(key, val);
            return val;
        }
        public static int GetInt(string key, int defaultValue)
        {
            int val = PlayerPrefs.GetInt(key, defaultValue);
            LogPref(key, val);
            return val;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            LogPref(key, value, true);
        }

        public static float GetFloat(string key)
        {
            float val = PlayerPrefs.GetFloat(key);
            LogPref(key, val);
            return val;
        }
        public static float GetFloat(string key, float defaultValue)
        {
            float val = PlayerPrefs.GetFloat(key, defaultValue);
            LogPref(key, val);
            return val;
        }
        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            LogPref(key, value, true);
        }

        public static string GetString(string key)
        {
            string val = PlayerPrefs.GetString(key);
            LogPref(key, val);
            return val;
        }
        public static string GetString(string key, string defaultValue)
        {
            string val = PlayerPrefs.GetString(key, defaultValue);
            LogPref(key, val);
            return val;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            LogPref(key, value, true);
        }


        public static T GetObject<T>(string key)
        {
            string json = PlayerPrefs.GetString(key);
            // A missing key yields an empty string, which is passed to JSON.ToObject as is.
            T t = JSON.ToObject<T>(json);

            LogPref(key, t);
            return t;
        }

        public static T GetObject<T>(string key, T defaultObj)
        {
            // A null default lets a missing key be detected. An empty or missing value returns
            // defaultObj without parsing.
            string json = PlayerPrefs.GetString(key, null);
            T t = default(T);
            if (string.IsNullOrEmpty(json))
            {
                t = defaultObj;
            }
            else
            {
                t = JSON.ToObject<T>(json);
            }

            LogPref(key, t);
            return t;
        }

        public static void SetObject<T>(string key, T obj)
        {
            string jsonStr = JSON.ToJSON(obj);
            PlayerPrefs.SetString(key, jsonStr);

            // The pending log holds the JSON text, while GetObject logs the parsed object.
            LogPref(key, jsonStr, true);
        }

        static void LogPref(string key, object val, bool isSet = false)
        {
            if (isSet)
            {
                if (PrefDic.ContainsKey(key))
                {
                    PrefDic[key] = val;
                }
                else
                {
                    PrefDic.Add(key, val);
                }
            }
            else
            {
                // Reading a key that was written but not yet saved updates the pending entry, so
                // PrefDic shows the latest value until Save moves it.
                if (PrefDic.ContainsKey(key))
                {
                    PrefDic[key] = val;
                }
                else if (SavedPrefDic.ContainsKey(key))
                {
                    SavedPrefDic[key] = val;
                }
                else
                {
                    SavedPrefDic.Add(key, val);
                }
            }
        }

        static void LogSave()
        {
            // Example: SetInt a=1 followed by Save leaves SavedPrefDic with a=1 and PrefDic empty.
            foreach (string key in PrefDic.Keys)
            {
                if (SavedPrefDic.ContainsKey(key))
                {
                    SavedPrefDic[key] = PrefDic[key];
                }
                else
                {
                    SavedPrefDic.Add(key, PrefDic[key]);
                }
            }
            PrefDic.Clear();
        }

        static void LogDeletePref(string key)
        {
            // Only the pending entry is dropped, and any SavedPrefDic entry for the key remains.
            // The same holds after DeleteAll.
            if (PrefDic.ContainsKey(key))
            {
                PrefDic.Remove(key);
            }
        }

        static void LogDeleteAllPref()
        {
            PrefDic.Clear();
        }




        /// <summary>
        /// Saved keys come first, then pending keys not already listed, so each key appears once.
        /// </summary>
        public static List<string> LogGetKeys()
        {
            List<string> keys = new List<string>();

            foreach (string key in SavedPrefDic.Keys)
            {
                keys.Add(key);
            }
            foreach (string key in PrefDic.Keys)
            {
                if (!keys.Contains(key))
                {
                    keys.Add(key);
                }
            }

            return keys;
        }
    }
}
