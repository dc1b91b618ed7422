using UnityEngine;

/// <summary>
/// Tutorial hints of the first task. Each panel opens once: opening it saves "hintFirstTask" + n,
/// which PlayerSavesManager.HintFirstTask reads back.
/// </summary>
public class Hint_FirstTask : MonoBehaviour
{
    [SerializeField]
    private GameObject[] hintPanels;

    public void OpenHint(int numberHint)
    {
        hintPanels[numberHint].SetActive(true);
        PlayerPrefs.SetInt("hintFirstTask" + numberHint, 1);
    }
}
