/*
 * Thin static layer over PlayerPrefs for ints, strings and bools, plus JSON storage of objects and
 * lists through JsonUtility. Bools are stored as the ints 1 or 0. Lists are wrapped in JsonHelper
 * before serializing, and GetList unwraps the data field. Getters that take a default check HasKey
 * first, so a missing key returns the caller's default rather than zero or an empty value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    public class SaveUtil
    {
        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key,int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }
        
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
        
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }


        public static void SetBool(string key, bool value)
        {
            // true is stored as 1 and false as 0, matching the == 1 checks in GetBool.
            int saveValue = value == true ? 1 : 0;
            SetInt(key, saveValue);
        }

        public static bool GetBool(string key, bool defaltValue)
        {
            if (PlayerPrefs.HasKey(key) == false)
            {
                return defaltValue;
            }
            else
            {
                // Any stored int other than 1, such as 2, reads back as false.
                if (GetInt(key) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public static bool GetBool(string key)
        {
            // Without a default, a missing key reads as 0 and so returns false.
            if (GetInt(key) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
                
        }
        
        public static void SetClass<T>(string key, T value)
        {
            // Value types are rejected at run time, so structs and primitives throw before
            // anything is written.
            if (typeof(T).IsClass == false)
            {
                throw new Exception("Not a class");
            }
            string json =  JsonUtility.ToJson(value);
            SetString(key, json);

        }

        public static T GetClass<T>(string key, T defaultValue)
        {
            if (PlayerPrefs.HasKey(key) == false)
            {
                return defaultValue;
            }

            return JsonUtility.FromJson<T>(GetString(key));    
        }
        
        
        public static void SetList<T>(string key, List<T> list)
        {
            JsonHelper<T> temp = new JsonHelper<T>();
            temp.data = list;
            SetClass<JsonHelper<T>>(key,temp);
        }

        public static List<T> GetList<T>(string key, List<T> defaultList)
        {
            if (PlayerPrefs.HasKey(key) == false)
            {
                return defaultList;
            }

            // The default list is returned only when the key is absent; otherwise a newly
            // deserialized list comes back.
            return JsonUtility.FromJson<JsonHelper<T>>(GetString(key)).data;    
        }
    }
}
