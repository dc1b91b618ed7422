/*
 * Shows one purchasable item on the shop stage and tracks which one is selected. Awake reads the
 * shop type from the "shopType" preference, finds CharactersData among its children, picks entry 0
 * and instantiates its prefab from Resources. The ChangeIndex setters move only objectIndex and
 * the current data; the model is swapped only when LoadObject runs later and finds that index
 * differs from the one last loaded. After ChracterShop or CradleShop switches lists,
 * CangeIndexZero resets to entry 0 and forces the next LoadObject to reload. Panels read
 * CurrentStageObjectData.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
    private GameObject stageObject;

    bool characterShop;
    bool cradleShop;

    int objectIndex;
    /// <summary>
    /// Index of the model currently instantiated; -1 means the next LoadObject loads regardless.
    /// </summary>
    int tmpIndex;
    /// <summary>
    /// Set whenever a prefab path is built, so ChangeIndexUp's upper bound comes from the list last
    /// loaded.
    /// </summary>
    int objectsCount;

    CharactersData loadingObjects;
    CharactersData.BuyObjectData currentStageObjectData;

    private void Awake()
    {

        tmpIndex = -1;
        characterShop = CheckTypeShop();

        loadingObjects = GetComponentInChildren<CharactersData>();
        GetloadingObjects();
        LoadObject();
    }

    private void Update()
    {
    }

    public void ShowObject()
    {

    }

    public void ChracterShop()
    {
        characterShop = true;
        cradleShop = false;
    }

    public void CradleShop()
    {
        characterShop = false;
        cradleShop = true;
    }

    public void LoadObject()
    {
        // With tmpIndex 2 and objectIndex 2 nothing happens. With objectIndex 3, the old model is
        // destroyed and the path from entry 3 is loaded.
        if (objectIndex != tmpIndex)
        {
            if (stageObject != null)
            {
                Destroy(stageObject);
            }

            stageObject = Resources.Load<GameObject>(PatchForLoadObject());
            stageObject = Instantiate(stageObject);

            // Position, scale and rotation differ per shop type; in the character shop, any object
            // tagged Ragdoll is hidden first.
            if (characterShop)
            {
                GameObject ragdoll = GameObject.FindGameObjectWithTag("Ragdoll");
                if (ragdoll != null)
                {
                    ragdoll.SetActive(false);
                }

                stageObject.transform.position = new Vector3(0f, 0f, 0.5f);
                stageObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                stageObject.transform.eulerAngles = new Vector3(0f, 210f, 0f);

            }

            else if (cradleShop)
            {
                stageObject.transform.position = new Vector3(0f, 0.75f, 0.5f);
                stageObject.transform.localScale = new Vector3(3f, 3f, 3f);
                stageObject.transform.eulerAngles = new Vector3(270f, 220f, 0f);
            }


            // SetParent keeps world position by default, so the pose set above is preserved.
            stageObject.transform.SetParent(transform);
            tmpIndex = objectIndex;
        }
    }

    /// <summary>
    /// Also refreshes the current data and objectsCount for the active list; the returned path is
    /// "Characters/" or "Cradles/" plus objectName.
    /// </summary>
    string PatchForLoadObject()
    {
        string error = "error";

        if (characterShop)
        {
            currentStageObjectData = loadingObjects.Charaters[objectIndex];
            error = "Characters/" + currentStageObjectData.objectName;
            objectsCount = loadingObjects.CharactersCount;
        }

        else if (cradleShop)
        {
            currentStageObjectData = loadingObjects.Cradles[objectIndex];
            error = "Cradles/" + currentStageObjectData.objectName;
            objectsCount = loadingObjects.CradlesCount;
        }

        return error;
    }


    /// <summary>
    /// The assigned value is ignored; each assignment steps up one entry and stops at the last.
    /// With 5 entries, index 4 stays at 4.
    /// </summary>
    public int ChangeIndexUp
    {
        set
        {
            if (objectIndex < objectsCount - 1)
            {
                objectIndex++;

                if (characterShop)
                {
                    currentStageObjectData = loadingObjects.Charaters[objectIndex];
                }

                else if (cradleShop)
                {
                    currentStageObjectData = loadingObjects.Cradles[objectIndex];
                }
            }
        }
    }

    /// <summary>
    /// The assigned value is ignored; each assignment steps down one entry and stops at 0.
    /// </summary>
    public int ChangeIndexDown
    {
        set
        {           

            if (objectIndex > 0)
            {

                objectIndex--;

                if (characterShop)
                {
                    currentStageObjectData = loadingObjects.Charaters[objectIndex];
                }

                else if (cradleShop)
                {
                    currentStageObjectData = loadingObjects.Cradles[objectIndex];
                }
            }
        }
    }

    /// <summary>
    /// Clears tmpIndex so the next LoadObject reloads even when the index was already 0.
    /// </summary>
    public int CangeIndexZero
    {
        set
        {
            tmpIndex = -1;
            objectIndex = 0;

            if (characterShop)
            {
                currentStageObjectData = loadingObjects.Charaters[objectIndex];
            }

            else if (cradleShop)
            {
                currentStageObjectData = loadingObjects.Cradles[objectIndex];
            }
        }
    }

    
    public int ObjectIndex
    {
        get
        {
            return objectIndex;
        }
    }

    public CharactersData.BuyObjectData CurrentStageObjectData
    {
        get
        {
            return currentStageObjectData;
        }
    }

    private void GetloadingObjects()
    {
        if (characterShop)
        {
            currentStageObjectData = loadingObjects.Charaters[0];
        }

        else if (cradleShop)
        {
            currentStageObjectData = loadingObjects.Cradles[0];
        }
    }

    /// <summary>
    /// Any value other than 0 or 1 leaves both flags unchanged and returns true. Awake assigns that
    /// result to characterShop, so the character shop is the default.
    /// </summary>
    bool CheckTypeShop()
    {
        bool value = true;

        int number = PlayerPrefs.GetInt("shopType");

        if (number == 0)
        {
            cradleShop = false;
            characterShop = true;
            value = true;
        }
        else if (number == 1)
        {
            cradleShop = true;
            characterShop = false;
            value = false;
        }

        return value;
    }

    public bool CharacterShop
    {
        get
        {
            return characterShop;
        }
    }
}
