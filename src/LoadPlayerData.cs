/*
 * Builds the player's chosen character and cradle at Start from prefabs under Resources, using
 * indices read from a PlayerSavesManager it adds to itself. The character gets health and score
 * components, and the cradle is scaled and placed under this object. Only after both exist is the
 * cradle capacity recorded and any CradleRopes told to look up its data.
 */
using UnityEngine;

public class LoadPlayerData : MonoBehaviour
{
    PlayerSavesManager svs;
    CharactersData dataForLoad;
    GameObject character;
    GameObject cradle;
    private int currentCharacter;
    private int currentCradle;
    // Use this for initialization
    void Start()
    {
        svs = gameObject.AddComponent<PlayerSavesManager>();
        dataForLoad = GetComponentInChildren<CharactersData>();
        currentCharacter = svs.TypeCharacter;
        currentCradle = svs.TypeCradle;
        GameobjectLoad("Character");
        GameobjectLoad("Cradle");

        // The capacity comes from the cradle entry at the saved index, so that index must be valid
        // in CharactersData.Cradles.
        gameObject.AddComponent<CradleData>().MaxCradleCapacity = dataForLoad.Cradles[currentCradle].capacity;
        CradleRopes rps = FindObjectOfType<CradleRopes>();
        if (rps != null)
        {
            rps.FindData();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void GameobjectLoad(string type)
    {
        string path;
        if (type == "Character")
        {
            path = "Characters/" + dataForLoad.Charaters[currentCharacter].objectName;
            character = Resources.Load<GameObject>(path);
            character = Instantiate(character);
            character.AddComponent<PlayerManager>();
            // The world position is set before parenting, and changing the parent keeps world
            // position, so the character stays where this object is.
            character.transform.position = transform.position;
            character.transform.localScale = new Vector3(1, 1, 1);
            character.transform.eulerAngles = new Vector3(0, 0, 0);
            character.transform.parent = transform;
            /* Назначение компонентов на персонажа*/
            PlayerHealth health = character.AddComponent<PlayerHealth>();
            PlayerLevelScore playerLevelScore = character.AddComponent<PlayerLevelScore>();
            health.Health = dataForLoad.Charaters[currentCharacter].health;
        }
        else if (type == "Cradle")
        {
            path = "Cradles/" + dataForLoad.Cradles[currentCradle].objectName;
            cradle = Resources.Load<GameObject>(path);
            cradle = Instantiate(cradle, transform);
            // Scale and z are local to this object, since the cradle is instantiated as its child.
            cradle.transform.localScale = new Vector3(1, 3, 8);
            Vector3 LsPt = cradle.transform.localPosition;
            cradle.transform.localPosition = new Vector3(LsPt.x, LsPt.y, -0.5f);
            CradleRopes csr = GetComponentInChildren<CradleRopes>();
            if (csr != null)
            {
                csr.enabled = true;
            }
        }
    }
}
