/*
 * Static entry point to localization. It lazily loads the database asset from Resources, forwards
 * language queries and switches to it, and keeps the list of change subscribers. Switching
 * language here invokes every subscriber so UI texts refresh. ReloadLanguage does the same for a
 * language already saved by other code.
 */
using UnityEngine;
using UnityEngine.Events;

public static class LocalizationFacade
{
    const string pathToPrefab = "LocalizationData";

    // File localisation from localization database
    private static Localization.LocalizationDataBase s_FileLocalization;

    private static UnityAction s_OnLanguageChanged;

    /// <summary>
    /// Adding a handler also invokes it at once, so a newly enabled subscriber shows the current
    /// language without waiting for a change.
    /// </summary>
    public static event UnityAction OnLanguageChanged
    {
        add
        {
            s_OnLanguageChanged += value;
            value?.Invoke();
        }

        remove
        {
            s_OnLanguageChanged -= value;
        }
    }

    public static Localization.LocalizationDataBase currentFile
    {
        get
        {
            // Cached after the first successful load. A failed load leaves the field null, so the
            // next access retries and logs the error again.
            if (s_FileLocalization == null)
            {
                s_FileLocalization = Resources.Load<Localization.LocalizationDataBase>(pathToPrefab);
            }

            if (s_FileLocalization == null)
            {
                Debug.LogError("не удалось загрузить файл локализации");
            }

            return s_FileLocalization;
        }
    }

    public static Sprite CurrentLanguageIcon
    {
        get
        {
            return currentFile.currentLanguageIcon;
        }
    }

    public static string CurrentLanguageName
    {
        get
        {
            return currentFile.CurrentLanguageName;
        }
    }

    /// <summary>
    /// Меняет текущий язык
    /// </summary>
    public static void NextLanguage()
    {
        // Меняем язык в файле
        currentFile.NextLanguage();

        // Уведомляем подписчиков об изменении языка
        s_OnLanguageChanged?.Invoke();
    }

    /// <summary>
    /// Notifies subscribers without changing the language, for when the choice was saved elsewhere.
    /// </summary>
    public static void ReloadLanguage()
    {
        s_OnLanguageChanged?.Invoke();
    }

    public static void PreviousLanguage()
    {
        // Меняем язык в файле
        currentFile.PreviousLanguage();

        // Уведомляем подписчиков об изменении языка
        s_OnLanguageChanged?.Invoke();
    }

    public static string[] GetAvailableIDS()
    {
        return currentFile.allIDS.ToArray();
    }

    public static string GetTextById(string targetId)
    {
        return currentFile.FindText(targetId);
    }

    public static string GetIdByText(string text)
    {
        return currentFile.FindID(text);
    }
}
