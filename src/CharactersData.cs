/*
 * Holds the inspector-configured lists of purchasable characters and cradles and exposes their
 * counts and the lists themselves. Stage reads entries by index to choose the prefab and the data
 * shown in the shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharactersData : MonoBehaviour
{
    /// <summary>
    /// One shop entry. Stage uses objectName as the prefab name under Resources, the panel uses it
    /// as a localization id, and index is the slot in the saved ownership lists.
    /// </summary>
    [System.Serializable]
    public struct BuyObjectData
    {
        public string objectName;
        public string nameForGame;
        public string typeObject;
        public float takePeopleAwayTime;
        public int capacity;
        public int health;
        public int workSpeed;
        public int price;
        public int index;
    }

    [SerializeField]
    private List<BuyObjectData> characters;

    [SerializeField]
    private List<BuyObjectData> cradles;


    void Start()
    {
    }


    void Update()
    {
        
    }

    #region Getters
    public int CharactersCount
    {
        get
        {
            return characters.Count;
        }
    }

    public int CradlesCount
    {
        get
        {
            return cradles.Count;
        }
    }

    public List<BuyObjectData> Charaters
    {
        get
        {
            return characters;
        }
    }

    public List<BuyObjectData> Cradles
    {
        get
        {
            return cradles;
        }
    }
    #endregion
}
