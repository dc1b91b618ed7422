/*
 * Drives the buy and choose buttons for the item the Stage is currently showing. Start reads that
 * item, attaches a PlayerSavesManager to read and write saved ownership, coins and selection, and
 * lays out the buttons. ShowButton has to be called again after the Stage changes item; BuyObject
 * and SelectObject call it themselves after writing saves. An unowned item shows buy and hides
 * choose. An owned item hides buy, shows the info panel for its type, and shows choose unless it
 * is already the selected one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CentralPanelBuy : MonoBehaviour
{
    [SerializeField]
    Button buttonBuy;

    [SerializeField]
    Button buttonChoose;

    [SerializeField]
    GameObject characterInfo;

    [SerializeField]
    GameObject cradleInfo;


    /// <summary>
    /// Refilled on each availability check from the saves list that matches the item's type.
    /// </summary>
    private List<int> playerObjects;
    private Stage stage;
    private CharactersData.BuyObjectData objectData;

    PlayerSavesManager svs;

    void Start()
    {
        stage = FindObjectOfType<Stage>();
        objectData = stage.CurrentStageObjectData;
        svs = gameObject.AddComponent<PlayerSavesManager>();
        ShowButton();
    }

    /// <summary>
    /// Ownership is a 1 at the item's index in the opened list, so OpenedCharacters[2] == 1 means
    /// character 2 is owned. An index at or past the list length (15 entries) throws.
    /// </summary>
    private bool CheckAvailability(int index)
    {
        bool value = false;

        if (objectData.typeObject == "Character")
        {
            playerObjects = svs.OpenedCharacters;
        }
        else if (objectData.typeObject == "Cradle")
        {
            playerObjects = svs.OpenedCradles;
        }

        if (playerObjects[index] == 1)
        {
            value = true;
        }
        return value;
    }

    public void ShowButton()
    {
        // The Stage property returns a copy of its struct, so this must be re-read here or the
        // copy taken in Start goes stale once the Stage moves to another item.
        objectData = stage.CurrentStageObjectData;

        if (CheckAvailability(objectData.index))
        {
            buttonBuy.gameObject.SetActive(false);

            if (objectData.typeObject == "Character")
            {
                characterInfo.SetActive(true);
                cradleInfo.SetActive(false);

                if (objectData.index == svs.TypeCharacter)
                {
                    buttonChoose.gameObject.SetActive(false);
                }

                else
                {
                    buttonChoose.gameObject.SetActive(true);
                }
            }

            else if (objectData.typeObject == "Cradle")
            {
                cradleInfo.SetActive(true);
                characterInfo.SetActive(false);

                if (objectData.index == svs.TypeCradle)
                {
                    buttonChoose.gameObject.SetActive(false);
                }

                else
                {
                    buttonChoose.gameObject.SetActive(true);
                }
            }
        }

        else if (!CheckAvailability(objectData.index))
        {
            buttonBuy.gameObject.SetActive(true);
            buttonChoose.gameObject.SetActive(false);
        }
    }

    public void BuyObject()
    {
        // A purchase goes through only when the price is at most the coins held. For example, a
        // price of 50 with 100 coins writes ownership and leaves 50 coins, while 40 coins does
        // nothing.
        if (objectData.price <= svs.PlayerCoins)
        {

            if (objectData.typeObject == "Character")
            {
                svs.BuyCharacter(objectData.index);

            }

            else if (objectData.typeObject == "Cradle")
            {
                svs.BuyCradle(objectData.index);
            }

            svs.PlayerCoins -= objectData.price;
            ShowButton();
        }
    }

    public void SelectObject()
    {

        if (objectData.typeObject == "Character")
        {
            svs.TypeCharacter = objectData.index;
        }

        else if (objectData.typeObject == "Cradle")
        {
            svs.TypeCradle = objectData.index;
        }

        ShowButton();
    }
}
