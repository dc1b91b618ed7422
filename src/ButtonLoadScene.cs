using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonLoadScene : MonoBehaviour {

    void Start()
    {

    }
    void Update()
    {

    }

    /// <summary>
    /// для кнопок(выбирают настройки и выбор режима)
    /// </summary>
    public void LoadScenebyName(string aname)
    {
        // Time.timeScale is global and survives a scene load, so it is reset to 1 before
        // switching.
        Time.timeScale = 1;

        SceneManager.LoadScene(aname);
    }

    /// <summary>
    /// переключает обратно в главное меню
    /// </summary>
    public void MainMenueButton()
    {
        // This component is added only to read FirstStartController. When that is 0, it is removed
        // and the stick panel is shown instead of loading.
        PlayerSavesManager save = gameObject.AddComponent<PlayerSavesManager>();
        if (save.FirstStartController == 0)
        {
            Destroy(save);
            UpdateStickControll joystickControll =FindObjectOfType<UpdateStickControll> ();
            joystickControll.ShowPanel();
        }
        else
        {
            Time.timeScale = 1;

            SceneManager.LoadScene("GameplayScene");
        }
    }

    /// <summary>
    /// выбор магазина который начнет встецать во вьюспорт
    /// </summary>
    public void SetTypeShopForLoad(int type)
    {
        Time.timeScale = 1;

        PlayerPrefs.SetInt("shopType", type);
    
    }
}
