using UnityEngine;

/// <summary>
/// Tutorial hint shown when the cradle is full, once: it opens only while
/// PlayerSavesManager.HintCradleCapacity[n] is 0 and then saves "hintCradleCapacity" + n.
/// </summary>
public class Hint_CadleCapacity : MonoBehaviour
{
    [SerializeField]
    private GameObject[] hintPanels;

    public void OpenHint(int numberHint)
    {
        PlayerSavesManager svs = new PlayerSavesManager();
        if (svs.HintCradleCapacity[numberHint] == 0)
        {
            hintPanels[numberHint].SetActive(true);
            PlayerPrefs.SetInt("hintCradleCapacity" + numberHint, 1);
        }
    }
}
