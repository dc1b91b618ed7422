/*
 * Language picker for the menu. The children of "PaginatonElements" are images named after
 * languages, and one is shown at a time. Start shows the image for the saved language. The left
 * and right buttons step through the images with wraparound, save the new image's name as the
 * language, make localized texts refresh, and re-run the menu's level progress display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Paginator : MonoBehaviour
{
    private int index = 0;

    private List<Image> elementImages = new List<Image>();

    PlayerSavesManager svs;
    MainMenuUpperPanel levelCount;

    void Start()
    {
        svs = gameObject.AddComponent<PlayerSavesManager>();
        levelCount = FindObjectOfType<MainMenuUpperPanel>();
        GetItems();
        SetLanguageIndex();
        ShowElemnt(index);
    }

    void Update()
    {
    }

    private void GetItems()
    {
        List<Transform> itemName = new List<Transform>();
        // Child order here sets the order in which the buttons step through languages.
        GameObject itemsList = gameObject.transform.Find("PaginatonElements").gameObject;

        foreach (Transform child in itemsList.transform)
        {
            var image = child.GetComponent<Image>();
            elementImages.Add(image);
        }
    }

    private void ShowElemnt(int index)
    {
        for (int i = 0; i < elementImages.Count; i++)
        {
            if (i != index)
            {
                elementImages[i].enabled = false;
            }

            else
            {
                elementImages[i].enabled = true;
                Debug.Log(index);
            }
        }


    }

    /// <summary>
    /// From index 0 with four images, this wraps to 3.
    /// </summary>
    public void ButtonLeft()
    {
        index--;

        if (index < 0)
        {
            index = elementImages.Count - 1;
        }

        ShowElemnt(index);
        SaveLanguae(index);
        LocalizationFacade.ReloadLanguage();
        levelCount.ShowLevelProgress();
    }

    public void ButtonRght()
    {
        index++;

        if (index > elementImages.Count - 1)
        {
            index = 0;
        }

        ShowElemnt(index);
        SaveLanguae(index);
        LocalizationFacade.ReloadLanguage();
        levelCount.ShowLevelProgress();
    }

    /// <summary>
    /// Changes the shown image without saving the language or notifying subscribers.
    /// </summary>
    public int Index
    {
        set
        {
            index = value;
            ShowElemnt(index);
        }
    }

    private void SaveLanguae(int index)
    {
        string language = elementImages[index].name;
        svs.PlayerLanguage = language;
    }

    /// <summary>
    /// English is the fallback only for a null value. When no image name matches, index stays at 0
    /// and the first image is shown.
    /// </summary>
    private void SetLanguageIndex()
    {
        string language = svs.PlayerLanguage;

        if (language == null)
        {
            language = "English";
        }

        for (int i = 0; i < elementImages.Count; i++)
        {
            if (elementImages[i].name == language)
            {
                index = i;
                break;
            }

        }        
    }


}
