/*
 * Handles the single-stick or dual-stick choice in the main menu. Start shows the saved mode's
 * sprite on the menu button and wires the panel's two buttons. Choosing a mode saves it, updates
 * the sprite and hides the panel. The first time a mode is chosen, it also sets a flag and loads
 * GameplayScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateStickControll : MonoBehaviour
{
    private Toggle toggle;

    [SerializeField]
    GameObject panel;

    [SerializeField] Button stickSingleButton;
    [SerializeField] Button stickDualButton;

    [SerializeField] Button mainMenuButton;
    
    PlayerSavesManager svs;

    [SerializeField] 
    Sprite[] controlImages;

    void Start()
    {     
        mainMenuButton.GetComponent<Image>().sprite = LoadPlayerValue();
        stickSingleButton.onClick.AddListener(SetSingleControl);
        stickDualButton.onClick.AddListener(SetDualControl);
    }

    void Update()
    {
            
    }

    public void ShowPanel()
    { 
        panel.SetActive(true);
    }

    public void SetSingleControl()
    {
        // Attached only to write the preference, then destroyed.
        svs = gameObject.AddComponent<PlayerSavesManager>();
        svs.PlayerControll = "Single";

        Destroy(svs);
        mainMenuButton.GetComponent<Image>().sprite = controlImages[1];
        HidePanel();
    }

    public void SetDualControl()
    {
        svs = gameObject.AddComponent<PlayerSavesManager>();
        svs.PlayerControll = "Dual";

        Destroy(svs);
        mainMenuButton.GetComponent<Image>().sprite = controlImages[0];
        HidePanel();
    }

    private void HidePanel()
    {
        panel.SetActive(false);
        FirstStartController();
    }

    private Sprite LoadPlayerValue()
    {
        Sprite image = null;
        PlayerSavesManager svs = new PlayerSavesManager();

        // Any other saved value leaves the sprite null.
        if (svs.PlayerControll == "Single")
        {
            image = controlImages[1];
        }
        else if (svs.PlayerControll == "Dual")
        {
            image = controlImages[0];
        }

        return image;
    }

    //Первый запуск контроллера
    private void FirstStartController()
    {
        PlayerSavesManager svs = new PlayerSavesManager();
        // Only the first choice loads the gameplay scene; later choices just close the panel.
        if (svs.FirstStartController == 0)
        {
            svs.FirstStartController = 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameplayScene");
        }
    }
}
