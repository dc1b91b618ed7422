/*
 * Keeps a UI Text showing the localized string for its id. While enabled it subscribes to language
 * changes, and subscribing fills the text at once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TranslatableUIText : MonoBehaviour
{
    public string id = string.Empty;

    private Text m_Text;

    public Text text
    {
        get
        {
            if (m_Text == null)
            {
                m_Text = GetComponent<Text>();
            }

            return m_Text;
        }
    }

    void OnEnable()
    {
        LocalizationFacade.OnLanguageChanged += ApplyTextToUI;
    }

    void OnDisable()
    {
        LocalizationFacade.OnLanguageChanged -= ApplyTextToUI;
    }

    [ContextMenu("ApplyTextToUI")]
    public void ApplyTextToUI()
    {
        // Empty when the database has no languages.
        text.text = LocalizationFacade.GetTextById(id);
    }
}
