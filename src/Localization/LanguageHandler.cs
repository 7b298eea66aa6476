using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Reads Resources/Languages.txt (tab-separated: a header row KEY and one column per language,
    /// then a row per key) and gives every registered Observer the text of its key in the current
    /// language. The choice is saved as "SelectedLanguage" = index + 1, 1 being English and 10 Dutch,
    /// as LevelSelection reads it. Kept across scene loads.
    /// </summary>
    public class LanguageHandler : MonoBehaviour
    {
        public static LanguageHandler Instance;
        public static List<Observer> observers = new List<Observer>();
        public static bool isSceneLoading = true;
        public static int currentLanguageIndex;
        static List<Language> languages = new List<Language>();

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            languages.Clear();
            string[] rows = Resources.Load<TextAsset>("Languages").text.Split('\n');
            string[] header = rows[0].TrimEnd('\r').Split('\t');
            for (int i = 1; i < header.Length; i++)
            {
                languages.Add(new Language(header[i]));
            }
            for (int r = 1; r < rows.Length; r++)
            {
                string[] cells = rows[r].TrimEnd('\r').Split('\t');
                for (int i = 1; i < cells.Length; i++)
                {
                    languages[i - 1].SetKeyValue(cells[0], cells[i]);
                }
            }
            // Unset reads as 0: English.
            currentLanguageIndex = System.Math.Max(PlayerPrefs.GetInt("SelectedLanguage") - 1, 0);
            isSceneLoading = false;
            UpdateObservers();
        }

        /// <summary>
        /// The key's text in the current language, empty when the key is missing.
        /// </summary>
        public static string GetCurrentLanguageText(string key)
        {
            return languages[currentLanguageIndex].ValueOfKey(key);
        }

        /// <summary>
        /// Selects the language with that name, compared as Language standardizes it; an unknown
        /// name changes nothing.
        /// </summary>
        public void SetLanguageIndex(string languageName)
        {
            string standardName = new Language(languageName).name;
            for (int i = 0; i < languages.Count; i++)
            {
                if (languages[i].name == standardName)
                {
                    currentLanguageIndex = i;
                    PlayerPrefs.SetInt("SelectedLanguage", i + 1);
                    UpdateObservers();
                }
            }
        }

        static void UpdateObservers()
        {
            foreach (Observer observer in observers)
            {
                observer.OnLanguageChanged(GetCurrentLanguageText(observer.key));
            }
        }
    }
}
