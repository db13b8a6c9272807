// Stand-in for the SmartLocalization plug-in, written from the game's calls: it reads the language
// files that ship with the game (Localization/Language.<code>.resx beside the program), English
// first. A language with no file is refused with a log line and the current one stays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
    }

    public class LanguageManager
    {
        static LanguageManager _instance;

        static readonly Dictionary<SystemLanguage, string> _cultures = new Dictionary<SystemLanguage, string>
        {
            { SystemLanguage.English, "en" }, { SystemLanguage.French, "fr" }, { SystemLanguage.German, "de" },
            { SystemLanguage.Russian, "ru" }, { SystemLanguage.Spanish, "es" }
        };

        Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanguageManager();
                    _instance.ChangeLanguage("en");
                }
                return _instance;
            }
        }

        internal static void Forget() { _instance = null; }

        static string PathOf(string languageCode)
        {
            return Path.Combine(AppContext.BaseDirectory, "Localization", "Language." + languageCode + ".resx");
        }

        public void ChangeLanguage(string languageCode)
        {
            if (!File.Exists(PathOf(languageCode)))
            {
                Debug.LogError("SmartLocalization: no language file for " + languageCode);
                return;
            }
            _texts = XDocument.Load(PathOf(languageCode)).Root.Elements("data")
                .ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo) { ChangeLanguage(cultureInfo.languageCode); }

        /// <summary>The device's language where a file exists for it, otherwise null.</summary>
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            string code;
            if (_cultures.TryGetValue(Application.systemLanguage, out code) && File.Exists(PathOf(code)))
            {
                return new SmartCultureInfo(code);
            }
            return null;
        }

        /// <summary>The text for the key, or null with a log line when the language has none.</summary>
        public string GetTextValue(string key)
        {
            string text;
            if (_texts.TryGetValue(key, out text))
            {
                return text;
            }
            Debug.LogError("SmartLocalization: no text for " + key);
            return null;
        }
    }
}
