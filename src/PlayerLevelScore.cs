/*
 * Shows the level score in the HUD. A raised score is counted up one unit every 0.05 seconds from
 * the last shown value, while a lowered score is shown at once. LateUpdate compares the score with
 * the last shown value and starts the counting coroutine; startCorutine keeps a second count from
 * starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;

public class PlayerLevelScore : MonoBehaviour
{
    Text playerScoreCoins;
    private int levelScore;
    private float tmpScore;
    private bool startCorutine;//для того чтобы не вызывать коруитину несколько раз
    public List<AudioClip> moneySound = new List<AudioClip>();
    System.Random rnd = new System.Random();
    // Start is called before the first frame update
    void Start()
    {
        playerScoreCoins = GameObject.Find("HUD/LevelScore").GetComponent<Text>();
        playerScoreCoins.text = "0";
    }

    // Update is called once per frame
    void LateUpdate()
    {
        UpdateScore();
    }

    public int LevelScore
    {
        get { return levelScore; }
        set { levelScore = value; }
    }
    private void UpdateScore()
    {
        if (levelScore != tmpScore && startCorutine == false)
        {
            startCorutine = true;
            StartCoroutine("Fade");
        }
        else if (levelScore != tmpScore && tmpScore > levelScore)
        {
            // Reached while a count is running and the score drops below where it started; the
            // flag is cleared and the new value is shown directly.
            startCorutine = false;
            tmpScore = levelScore;
            playerScoreCoins.text = levelScore.ToString();
        }
    }
    private IEnumerator Fade()
    {
        bool audioPay = false;
        Debug.Log(tmpScore + " " + levelScore);
        // levelScore is re-read on each pass, so a score raised mid-count extends it: shown 5 and
        // score 8 count 5, 6, 7, 8 over about 0.2 s.
        for (int i = (int)tmpScore; i <= levelScore; i++)
        {
            playerScoreCoins.text = i.ToString();

            if (i < levelScore && audioPay == false)
            {
                audioPay = true;
            }
            else if (i == levelScore)
            {
                tmpScore = levelScore;
                startCorutine = false;
                // Stopping itself makes the yield below its last step, so the code after the loop
                // does not run on a normal finish.
                StopCoroutine("Fade");
            }
            yield return new WaitForSeconds(0.05f);
        }
        // Reached only when the score was lowered below the count: it is shown at once.
        tmpScore = levelScore;
        startCorutine = false;
        playerScoreCoins.text = levelScore.ToString();
    }
    private void UpdateSaveHumans()
    {

    }
}
