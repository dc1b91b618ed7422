/*
 * Fills the central panel's name, price and stat sliders from the item the Stage is currently
 * showing. PassDataObject re-reads that item on every call, so it is called again after the Stage
 * changes selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CentralPanelShowData : MonoBehaviour
{
    private CharactersData.BuyObjectData dataForUI;
    private Stage stage;

    [SerializeField]
    Text nameObjectField;
    [SerializeField]
    Text price;

    [SerializeField]
    Slider healthObject;
    [SerializeField]
    Slider speedObject;
    [SerializeField]
    Slider cradleCapacity;

    TranslatableUIText translatabltext;

    void Start()
    {
        stage = FindObjectOfType<Stage>();
        dataForUI = stage.CurrentStageObjectData;
        translatabltext = nameObjectField.GetComponent<TranslatableUIText>();
        PassDataObject();
    }


    void Update()
    {
        
    }

    public void PassDataObject()
    {
        dataForUI = stage.CurrentStageObjectData;
        // The name is set as a localization id rather than as text, so TranslatableUIText looks it
        // up in the current language and refreshes it on later language changes.
        translatabltext.id = dataForUI.objectName;
        translatabltext.ApplyTextToUI();
        price.text = dataForUI.price.ToString();
        healthObject.value = (float)dataForUI.health;
        speedObject.value = (float)dataForUI.workSpeed;
        cradleCapacity.value = (float)dataForUI.capacity;
    }


}
