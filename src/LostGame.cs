/*
 * Drives the loss screen. PlayerHealth calls ShowPanel, which may first show a non-rewarded
 * interstitial based on saved ad counters, then opens the panel with the score read from
 * PlayerLevelScore. From the panel the player either reloads the gameplay scene or presses the ad
 * button, which requests an interstitial. Its callback shows the ad once it has loaded and, when
 * the ad finishes, revives the player through PlayerHealth.ContinueGame and hides the panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;


public class LostGame : MonoBehaviour
{
    [SerializeField]
    private GameObject panelLoss;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Button adsContinueButton;
    [SerializeField]
    private Text descriptionButton;
    PlayerSavesManager svs;
    // Start is called before the first frame update
    void Start()
    {
        // A new PlayerSavesManager is added to this object rather than looked up; ShowPanel reads
        // and updates the ad counters through it.
        svs = gameObject.AddComponent<PlayerSavesManager>();
        adsContinueButton.onClick.AddListener(OnClickAdsContinue);
    }


    // Update is called once per frame
    void Update()
    {

    }
    public void ShowPanel()//Вызывается скриптом PlayerHealth
    {
        // PlayerHealth keeps calling ShowPanel every physics step after death, so this guard makes
        // only the first call count an ad and fill in the score.
        if (!panelLoss.activeInHierarchy)
        {
            // With ads enabled and the counter at 3, the ad plays and the counter resets to 0, so
            // the increment below leaves it at 1.
            if (svs.AdsDisabled == 0 &&
                svs.AdsCount == 3)
            {
                AlnotixAds.instance.ShowInterstitialNonRewarderAd();
                svs.AdsCount = 0;
            }
            svs.AdsCount++;
            panelLoss.SetActive(true);
            PlayerLevelScore playerScore = FindObjectOfType<PlayerLevelScore>();
            int score = playerScore.LevelScore;
            scoreText.text = score.ToString();
        }
    }
    public void ReplayLevel()//Привязан к кнопке
    {
        panelLoss.SetActive(false);
        // Time.timeScale is global and outlives the scene load, so it is restored here.
        Time.timeScale = 1f;
        SceneManager.LoadScene("GameplayScene");
    }
    private void ContinueGame()
    {
        PlayerHealth healthPlayer = FindObjectOfType<PlayerHealth>();
        healthPlayer.ContinueGame();
        panelLoss.SetActive(false);
    }
    public void SetInteractible(bool on)
    {
        adsContinueButton.enabled = on;
        adsContinueButton.interactable = on;
        adsContinueButton.GetComponent<Image>().enabled = on;
        descriptionButton.enabled = on;

    }
    private void OnClickAdsContinue()//Привязан к кнопке
    {
        AlnotixAds.instance.RequestInterstitiaAD(OnHandler2AD);
        // The button stays hidden and inert until something calls SetInteractible(true).
        SetInteractible(false);
    }
    private void OnHandler2AD(ADSCallBack callBack)
    {
        switch (callBack)
        {
            case ADSCallBack.FailedToLoad:
                {
                    break;
                }
            case ADSCallBack.Finished:
                {
                    ContinueGame();
                    break;
                }
            case ADSCallBack.Closed:
                {
                    break;
                }
            case ADSCallBack.Loaded:
                {
                    AlnotixAds.instance.ShowInterstitialAD();
                    break;
                }
        }
    }
}
