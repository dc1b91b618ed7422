using UnityEngine;
using UnityEngine.UI;

public class GivePurchasedGoods : MonoBehaviour
{

    PlayerSavesManager svs;
    MainMenuUpperPanel panel;
    void Start()
    {
        svs = GetComponent<PlayerSavesManager>();
        panel = GetComponent<MainMenuUpperPanel>();
    }

    /// <summary>
    /// обновление значения Money после покупки
    /// </summary>
    public void MoneyPack(Text text)
    {
        int i = svs.PlayerCoins;
        // The label must hold a plain integer, because int.Parse throws on anything else and the
        // coins stay unchanged.
        svs.PlayerCoins = i + int.Parse(text.text);
        panel.ShowPlayerCoins();
    }

    /// <summary>
    /// изменение значения AdsDisabled после покупки
    /// </summary>
    public void StopAds()
    {
        svs.AdsDisabled = 1;
    }


}
