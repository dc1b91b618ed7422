/*
 * ScriptableObject asset that holds the language group and the id list, and answers text lookups
 * in the current language. The asset does not keep the current language itself: each read of
 * CurrentLanguageName loads the saved "Languge" preference through a new PlayerSavesManager, and
 * each write stores it there. Lookups resolve that name through the group's dictionary and fall
 * back to its first entry. Next and Previous step by position in the group's languages array.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Localization
{
    [CreateAssetMenu(fileName = "Localization", menuName = "Localization")]
    public class LocalizationDataBase : ScriptableObject
    {
        public LaunguageGroup languagesGroup;

        public List<string> allIDS = new List<string>();

        private string currentLanguageName;

        public string CurrentLanguageName
        {
            get
            {
                // Reads from saves on every access, so a language saved elsewhere, for example by
                // Paginator, applies at the next lookup.
                PlayerSavesManager playerSavesManager = new PlayerSavesManager();
                return playerSavesManager.PlayerLanguage;
            }

            set
            {
                PlayerSavesManager playerSavesManager = new PlayerSavesManager();

                currentLanguageName = value;

                playerSavesManager.PlayerLanguage = value;
            }
        }

        /// <summary>
        /// Null when no language can be resolved.
        /// </summary>
        public Sprite currentLanguageIcon
        {
            get
            {
                DataLanguage currentDataLanguage = null;
                if (TryGetDataLanguage(out currentDataLanguage))
                {
                    return currentDataLanguage.languageIcon;
                }
                else
                {
                    return null;
                }
            }
        }

        private Dictionary<string, DataLanguage> dictionaryLanguages
        {
            get
            {
                return languagesGroup.dictionaryLanguages;
            }
        }

        /// <summary>
        /// OnEnable and Reset both rebuild the dictionary, so lookups match the group's contents
        /// once the asset loads or is reset in the editor.
        /// </summary>
        private void OnEnable()
        {
            UpdateDirectionary();
        }

        private void Reset()
        {
            UpdateDirectionary();
        }

        public void UpdateDirectionary()
        {
            languagesGroup.UpdateDirectionary();
        }

        /// <summary>
        /// Returns an empty string when no language is available; otherwise it delegates to the
        /// resolved language's own lookup.
        /// </summary>
        public string FindText(string id)
        {
            DataLanguage currentDataLanguage = null;

            if (TryGetDataLanguage(out currentDataLanguage))
            {
                return currentDataLanguage.FindText(id);
            }
            else
            {
                return string.Empty;
            }
        }

        public string FindID(string text)
        {
            DataLanguage currentDataLanguage = null;

            if (TryGetDataLanguage(out currentDataLanguage))
            {
                return currentDataLanguage.FindID(text);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Tries the saved name as the key first. On a miss it takes the first dictionary value,
        /// logs a warning and still returns true, so false comes back only when the dictionary is
        /// empty.
        /// </summary>
        private bool TryGetDataLanguage(out DataLanguage _dataLanguage)
        {
            _dataLanguage = null;

            if (dictionaryLanguages.TryGetValue(CurrentLanguageName, out _dataLanguage))
            {
                return true;
            }
            else
            {
                if (dictionaryLanguages.Count > 0)
                {
                    _dataLanguage = dictionaryLanguages.Values.ElementAt(0);
                    Debug.LogWarning("В списке поддерживаемых языков нет текущего языка системы, поэтому применяем первый дефолтный язык (первый в списке)");
                    return true;
                }
                else
                {
                    Debug.LogError("нет языков локализации");
                    Debug.LogError("нет подходящего текста локализации");
                    return false;
                }
            }
        }

        /// <summary>
        /// Wraps around: with three languages, index 2 goes to index 0. If the saved language is
        /// not in the array, it jumps to the first language instead of advancing.
        /// </summary>
        public void NextLanguage()
        {
            int currentIndex = GetCurrentLanguageIndex();
            if (currentIndex >= 0)
            {
                DataLanguage[] arrayLaunguages = languagesGroup.languages;
                if (arrayLaunguages != null)
                {
                    int nextIndex = currentIndex + 1;
                    if (nextIndex >= arrayLaunguages.Length)
                    {
                        nextIndex = 0;
                    }
                    CurrentLanguageName = arrayLaunguages[nextIndex].language;
                }
            }
            else
            {
                if (languagesGroup.languages.Length > 0)
                {
                    CurrentLanguageName = languagesGroup.languages[0].language;
                }
            }
        }

        /// <summary>
        /// Mirror of NextLanguage: with three languages, index 0 goes to index 2.
        /// </summary>
        public void PreviousLanguage()
        {
            int currentIndex = GetCurrentLanguageIndex();
            if (currentIndex >= 0)
            {
                DataLanguage[] arrayLaunguages = languagesGroup.languages;
                if (arrayLaunguages != null)
                {
                    int nextIndex = currentIndex - 1;
                    if (nextIndex < 0)
                    {
                        nextIndex = arrayLaunguages.Length - 1;
                    }
                    CurrentLanguageName = arrayLaunguages[nextIndex].language;
                }
            }
            else
            {
                if (languagesGroup.languages.Length > 0)
                {
                    CurrentLanguageName = languagesGroup.languages[0].language;
                }
            }
        }

        /// <summary>
        /// Compares names ignoring case, so a saved "english" matches "English". Returns -1 when
        /// nothing matches or the array is null.
        /// </summary>
        private int GetCurrentLanguageIndex()
        {
            DataLanguage[] arrayLaunguages = languagesGroup.languages;
            if (arrayLaunguages != null)
            {
                for (int i = 0; i < arrayLaunguages.Length; i++)
                {
                    string language = arrayLaunguages[i].language;
                    if (language.Equals(CurrentLanguageName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }
    }
}
