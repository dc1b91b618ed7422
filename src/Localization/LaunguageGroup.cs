/*
 * Keeps a dictionary of the languages array keyed by language name. UpdateDirectionary clears and
 * refills it, so it must run after languages changes and before any lookup. A repeated language
 * name keeps the first entry and logs an error.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Localization
{
    [System.Serializable]
    public class LaunguageGroup
    {

        public DataLanguage[] languages;
        public Dictionary<string, DataLanguage> dictionaryLanguages = new Dictionary<string, DataLanguage>();

        public void UpdateDirectionary()
        {
            dictionaryLanguages.Clear();
            for (int i = 0; i < languages.Length; i++)
            {
                var data = languages[i];
                if (!dictionaryLanguages.ContainsKey(data.language))
                {
                    dictionaryLanguages.Add(data.language, data);
                }
                else
                {
                    Debug.LogError("такой язык уже содержится в словаре");
                }
            }
        }
    }

}
