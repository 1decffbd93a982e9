/*
 * Loads the first TextAsset under Resources/Strings as JSON once, keeps each key's text for the
 * device language with English as fallback, and serves it by StringsKeys value, setting the
 * language on the first lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Strings {
    private static readonly SystemLanguage DefaultLanguage = SystemLanguage.English;
    public static SystemLanguage? MyLanguage { get; private set; }

    // cache
    private static IDictionary<StringsKeys, string> _dictionary;
    
    private static IDictionary<StringsKeys, string> Dictionary {
        get {
            if(_dictionary == null) {
                _dictionary = new Dictionary<StringsKeys, string>();
                // The JSON needs a "strings" object that maps each key to an object of
                // translations named by SystemLanguage, such as "English".
                var json = ((TextAsset)Resources.LoadAll("Strings")[0]).text;
                var data = (Hashtable)Procurios.Public.JSON.JsonDecode(json);
                var strings = (Hashtable)data["strings"];
                var myLanguage = MyLanguage.ToString();
                var defaultLanguage = DefaultLanguage.ToString();
                foreach(DictionaryEntry entry in strings) {
                    var translations = (Hashtable)entry.Value;
                    // A JSON key that is not a StringsKeys name makes Enum.Parse throw.
                    var key = (StringsKeys)Enum.Parse(typeof(StringsKeys), Convert.ToString(entry.Key));
                    // A missing or empty entry falls back: with the language French and "French":
                    // "", the English text is kept.
                    _dictionary[key] = translations.ContainsKey(myLanguage) && translations[myLanguage].ToString().Length > 0
                        ? translations[myLanguage].ToString()
                        : translations[defaultLanguage].ToString();
                }
            }
            return _dictionary;
        }
    }

    public static string Get(StringsKeys key) {
        if(MyLanguage == null) {
            MyLanguage = Application.systemLanguage;
        }
        if(Dictionary.ContainsKey(key)) {
            return Dictionary[key];
        }
        throw new Exception("localization error: need string: " + MyLanguage.Value + "-" + key);
    }
	
}
