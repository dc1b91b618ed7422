/*
 * Holds one language's translations as an array of TranslatableText id/text pairs, plus a name and
 * an icon. The two Init overloads fill it from an array or from another DataLanguage. AddText and
 * RemoveText rebuild the array through a List. FindText and FindID search in opposite directions,
 * logging an error and returning an empty string on a miss.
 */
using UnityEngine;
namespace Localization
{
    using System.Linq;

    [System.Serializable]
    public class DataLanguage
    {
        public string language;
        public Sprite languageIcon;
        public TranslatableText[] texts = new TranslatableText[0];
        public void Init(string lang, TranslatableText[] _texts)
        {
            language = lang;
            texts = new TranslatableText[_texts.Length];
            // Copies only the references, so the entries stay shared with the passed array; the
            // other Init builds new TranslatableText objects instead.
            System.Array.Copy(_texts, texts, _texts.Length);
        }
        public void Init(DataLanguage data)
        {
            // languageIcon is not copied here; the target keeps its own icon.
            language = data.language;
            texts = new TranslatableText[data.texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = new TranslatableText();
                texts[i].Init(data.texts[i].id, data.texts[i].translatabaleText);
            }
        }
        public void AddText(TranslatableText newText)
        {
            var _texts = texts.ToList();
            _texts.Add(newText);
            texts = _texts.ToArray();
        }
        public void RemoveText(TranslatableText newText)
        {
            var _texts = texts.ToList();
            // Removes only the first matching entry; a missing entry leaves the array as it was.
            _texts.Remove(newText);
            texts = _texts.ToArray();
           
        }
        public string FindText(string _id)
        {
            string result = string.Empty;
            // With duplicate ids the first entry wins.
            var currrentText = texts.FirstOrDefault(a => a.id == _id);
            if(currrentText!=null)
            {
                result = currrentText.translatabaleText;
            }
            else
            {
                Debug.LogError("искомый текст не найдет в файле локализации id = "+_id);
                result = string.Empty;
            }
            return result;
        }
        public string FindID(string text)
        {
            string result = string.Empty;
            var currrentText = texts.FirstOrDefault(a => a.translatabaleText == text);
            if (currrentText != null)
            {
                result = currrentText.id; 
            }
            else
            {
                Debug.LogError("искомый text не найдет в файле локализации  = " + text);
                result = string.Empty;
            }
            return result;
        }
    }
}
