/*
 * Shows exactly one of two trigger images: the character image while the Stage reports a character
 * shop, and the cradle image otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsTrigger : MonoBehaviour
{
    private Stage st;

    [SerializeField] Image chrTrigger;
    [SerializeField] Image crdTrigger;
    
    private bool lastValue;

    private void Awake()
    {
        st = FindObjectOfType<Stage>();
    }

    private void Start()
    {
        SetTrigger();
    }

    /// <summary>
    /// LateUpdate runs after every Update, so a shop switch made during this frame shows in the
    /// same frame.
    /// </summary>
    private void LateUpdate()
    {
        SetTrigger();
    }

    private void SetTrigger()
    {
        if (st.CharacterShop) 
        {
            chrTrigger.enabled = true;
            crdTrigger.enabled = false; 
        }
        else if (!st.CharacterShop)
        {
            chrTrigger.enabled = false;
            crdTrigger.enabled = true;
        }
    }

}
