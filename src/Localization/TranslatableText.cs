using UnityEngine;

namespace Localization
{
    /// <summary>
    /// One id and its text.
    /// </summary>
    [System.Serializable]
    public class TranslatableText
    {
        public string id;

        [Multiline]
        public string translatabaleText;

        public void Init(string _id, string _text)
        {
            translatabaleText = _text;
            id = _id;
        }
    }
}
