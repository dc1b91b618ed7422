using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Win panel: shows the level coins, offers a rewarded video that doubles them, and adds the result
/// to the saved total.
/// </summary>
public class WinLevel : MonoBehaviour
{

    [SerializeField]
    GameObject panelWin;
    [SerializeField]
    public Text debugText;
    PlayerSavesManager svs;
    int playerCoins;
    [SerializeField]
    int bonusMultiplayer;

    [SerializeField]
    Text scoreText;
    [SerializeField]
    public Button ads2xCoinsButton;
    PlayerLevelScore pls;

    bool nonSkippableVideoFinished;

    // Use this for initialization Инициализаця класса панели вина
    void Start()
    {
        // The save manager is added to this object here instead of being looked up in the scene.
        svs = gameObject.AddComponent<PlayerSavesManager>();
        ads2xCoinsButton.onClick.AddListener(OnClickAds2xCoin);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPanel()
    {
        // The guard keeps repeated calls from counting the ad or reading the score twice.
        if(!panelWin.activeInHierarchy)
        {
            debugText.text += svs.AdsCount.ToString();
            // An interstitial is shown when the counter is at 3, then the counter becomes 1, so
            // later ones come every third win.
            if(svs.AdsDisabled == 0 && svs.AdsCount == 3)
            {
                AlnotixAds.instance.ShowInterstitialNonRewarderAd();
                svs.AdsCount = 0;
            }
            svs.AdsCount += 1;
            panelWin.SetActive(true);
            pls = FindObjectOfType<PlayerLevelScore>();
            // The level score is taken once, when the panel opens.
            playerCoins = pls.LevelScore;
            scoreText.text = playerCoins.ToString();
        }
    }

    private void ContinueWithoutBonus()
    {

        SavePlayerCoins(playerCoins);
        SceneManager.LoadScene("GameplayScene");
    }

    /// <summary>
    /// Метод для расчета игровых очков за уровнь с учетом бонуса
    /// </summary>
    private void ContinueWithBonus()
    {
        //чтение результатов за уровень
        //перемножение очков с бонусом
        playerCoins *= bonusMultiplayer;
        StartCoroutine("Fade");
    }

    public void SaveResultAndExit()
    {
        SavePlayerCoins(playerCoins);
        SceneManager.LoadScene("MainMenueScene");
    }

    /// <summary>
    /// метод для сохранения набранных очков и запись нового итога всех результатов
    /// </summary>
    /// <param name="coins"></param>
    private void SavePlayerCoins(int coins)
    {
        //Получение инвентоврных монять и складывание их с очками, полученными за уровень
        //запись их в сете до тех пор, пока не нажата кнопка выход
        int currentCoins = svs.PlayerCoins;
        // Adds to the saved total; every call adds again.
        svs.PlayerCoins = currentCoins + coins;
        Debug.Log(svs.PlayerCoins + " монеты игрока " + currentCoins + coins);
    }

    private int PlayerCoins
    {
        set
        {
            playerCoins = value;
        }
    }

    public void SetInteractible(bool on)
    {
        ads2xCoinsButton.interactable = on;
        ads2xCoinsButton.enabled = on;
        ads2xCoinsButton.GetComponent<Image>().enabled = on;

    }
    private void OnClickAds2xCoin()
    {

        // Turned off right away so the video cannot be requested twice.
        AlnotixAds.instance.RequestInterstitiaAD(OnHandlerAD);
        SetInteractible(false);
    }
    IEnumerator Fade()
    {
        
        float fadeTime = 2f;
        float fadeStep = 0.1f;
        // This steps the count up over about 2 s in 0.1 s ticks; e.g. a score of 100 gives a step
        // of 10, so it counts 100 to 200 in 11 steps. The step is at least 1.
        int iterator = (int)((2* pls.LevelScore/fadeTime) * fadeStep);
        if (iterator < 1)
        {
            iterator = 1;
        }
        // Shows up to 2× LevelScore whatever bonusMultiplayer is.
        for (int i = pls.LevelScore; i <= 2 * pls.LevelScore; i+= iterator)
        {
            scoreText.text = i.ToString();
            yield return new WaitForSeconds(0.1f);
        }

    }
    /// <summary>
    /// Обработчик ответа рекламного сервиса
    /// </summary>
    /// <param name="callBack">Состояние рекламы</param>
    void OnHandlerAD(ADSCallBack callBack)
    {
        if (callBack == ADSCallBack.FailedToLoad)
        {
        }
        else if (callBack == ADSCallBack.Finished)
        {
            ContinueWithBonus();
        }
        else if(callBack == ADSCallBack.Closed)
        {
        }
        else if(callBack == ADSCallBack.Loaded)
        {
            // A Loaded callback leads straight to showing the video; Finished then applies the
            // bonus.
            AlnotixAds.instance.ShowInterstitialAD();
        }
        debugText.text += callBack.ToString();
    }
}
