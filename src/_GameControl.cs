/*
 * Runs a game from the title screen through to the result screen and a restart. Start restores
 * coins and item counts from PlayerPrefs and clears the static flags. Ready brings MainGame on
 * screen, and GameStart activates the runner and the bird factory. Panels are shown and hidden by
 * moving them between y 0 and y -20. When the runner is deactivated, _Runner.OnDisable calls
 * CheckEnd, which either freezes time behind a paid revival panel or calls End to rank the score.
 * Restart sets the static isRestart and reloads scene 0, so the next instance's Start skips the
 * title and calls Ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class _GameControl : MonoBehaviour
{
    public GameObject newRecord;
    /// <summary>
    /// Static flags read by _Runner to gate jumping. Statics outlive a scene reload, which is why
    /// Start sets isStart, isStop, isEnd and isDeath back to false.
    /// </summary>
    public static bool isEnd;
    public static bool isStop;
    public static bool isShop;
    public static bool isDeath;

    public static bool isStart = false;
    public GameObject MainGame;
    public GameObject Runner;
    public GameObject SeaMewFactory;
    public GameObject ReadyBackGround;
    public AudioClip BGM_Title;
    public AudioClip BGM_InGame;
    public AudioClip SE_Enter;
    public AudioClip JiLu;

    private void Awake()
    {
    }
    void Start()
    {   

        // Item counts default to 3 when absent and are written straight back, so the stored keys
        // exist from the first launch on.
        _Runner.superCount = PlayerPrefs.GetInt("superCount", 3);
        _Runner.safeCount = PlayerPrefs.GetInt("safeCount", 3);
        PlayerPrefs.SetInt("superCount", _Runner.superCount);
        PlayerPrefs.SetInt("safeCount", _Runner.safeCount);

        EasySDK.CheckGameBackgroundMusic();
        // CheckEnd prices a revival at 100 * 2^(resurgenceCount - 1), so resetting this to 1 makes
        // the first revival of each scene cost 100 coins.
        resurgenceCount = 1;
        newRecord.SetActive(false);
        BackgroundMusicController.Instance.Play(BGM_Title);
        CheckSound();
        for (int i = 0; i < score.Length; ++i)
        {
            score[i] = 0;
        }

        hasFirstPayed = PlayerPrefs.GetInt("hasFirstPayed", 0);
        _Runner.coinCount = PlayerPrefs.GetInt("Coin");
        // Time.timeScale is global and outlives a scene load, so a reload from the pause or
        // revival screen would otherwise start frozen.
        Time.timeScale = 1f;
        isStart = false;
        isStop = false;
        isEnd = false;
        isDeath = false;
        // Restart sets isRestart just before the reload, so this branch skips the title and goes
        // straight to Ready. Clearing the flag keeps a later plain reload on the title.
        if (isRestart)
        {
            Ready();
            isRestart = false;
        }
    }

    private void scoreClear()
    {
        PlayerPrefs.SetInt("IsActivated",0);
        PlayerPrefs.SetInt("GameTime", 0);
        PlayerPrefs.SetInt("safeCount", 0);
        PlayerPrefs.SetInt("superCount", 0);
        PlayerPrefs.SetInt("hasFirstPayed", 0);
        PlayerPrefs.SetInt("Coin", 10000);
        PlayerPrefs.SetInt("Best Score1", 0);
        PlayerPrefs.SetInt("Best Score2", 0);
        PlayerPrefs.SetInt("Best Score3", 0);
    }


    private void Restart()
    {
        isRestart = true;
        GetBack();
    }

    private void LevelupButton()
    {
        Meter.SetActive(false);
        pauseButton.SetActive(false);
        EffectMusicController.Instance.Play(SE_Enter);
        transform.position = new Vector3(0, -20, 0);
        LevelupScene.transform.position = new Vector3(0, 0, 0);
    }

    private void Ready()
    {
        BackgroundMusicController.Instance.Play(BGM_InGame);
        EffectMusicController.Instance.Play(SE_Enter);
        transform.position = new Vector3(0, -20, 0);
        MainGame.transform.position = new Vector3(0, 0, 0);
        // hasFirstPayed is loaded in Start with a default of 0, so the firstPay panel appears on
        // every Ready until the stored flag is nonzero.
        if (hasFirstPayed ==0)
        {
            firstPay.SetActive(true);
        }
    }

    public GameObject pause;
    private void Pause()
    {
        // Brings the pause panel to the camera's current height. timeScale 0 freezes physics and
        // scaled-time waits, and isStop blocks every jump path in _Runner.
        pause.transform.position = new Vector3(0, mainCarema.transform.position.y, 0);
        Time.timeScale = 0;
        isStop = true;
    }

    private void Share()
    {
        EasySDK.CallShare("我在游戏《奔跑吧兄弟之云中奔跑》中最高获得了" + PlayerPrefs.GetInt("Best Score1")+"分，你们也一起来玩吧！");
    }

    private void Resum()
    {
        isStop = false;
        Time.timeScale = 1;
        pause.transform.position = new Vector3(0, -20, 0);
    }

    private void GetBack()
    {
        // Coins are saved before scene 0 reloads because Start reads coinCount back from the
        // "Coin" key.
        PlayerPrefs.SetInt("Coin", _Runner.coinCount);
        Application.LoadLevel(0);
    }

    public GameObject mainCarema;
    public tk2dTextMesh coinPrint;
    public tk2dTextMesh[] text;
    public tk2dSpriteAnimator endingAnimation;
    private int[] score = new int[4];
    public AudioClip BGM_Result;
    public GameObject Ending;
    public GameObject Resurgence;
    private Vector3 deadPosition;
    public GameObject safeCloud;
    public GameObject Clouds;
    public GameObject pauseButton;
    public GameObject safeButton;
    public GameObject superButton;
    public tk2dSlicedSprite superButtonPicture;
    public tk2dSlicedSprite soundpicture;
    public static bool isRestart;
    public GameObject LevelupScene;
    public GameObject Meter;
    public tk2dTextMesh resurgenceCoin;
    private int resurgenceCount;
    public GameObject maingameButtons;
    public static int hasFirstPayed;
    public GameObject firstPay;

    private void GameStart()
    {
        maingameButtons.SetActive(true);
        ReadyBackGround.transform.position = new Vector3(0, -20, 0);
        Runner.SetActive(true);
        SeaMewFactory.SetActive(true);
        isStart = true;
    }
    public void CheckEnd(Vector3 position)
    {
        // The cost doubles with each revival taken: resurgenceCount 1 costs 100, 2 costs 200 and 3
        // costs 400.
        resurgenceCoin.text = (100 * Mathf.Pow(2, resurgenceCount-1)).ToString();
        pauseButton.SetActive(false);
        safeButton.SetActive(false);
        superButton.SetActive(false);
        deadPosition = position;
        // With 150 coins and resurgenceCount 2 the cost is 200, so the run ends; with 250 coins
        // the second branch shows the revival panel. The two conditions are complements, so
        // exactly one branch runs.
        if (_Runner.coinCount < 100 || 100 * Mathf.Pow(2,resurgenceCount-1) > _Runner.coinCount)
        {
            endingAnimation.gameObject.transform.position = deadPosition;
            StartCoroutine(EndMove());
            End();
        }
        else if (_Runner.coinCount >= 100 && 100 * Mathf.Pow(2, resurgenceCount - 1) <= _Runner.coinCount)
        {
            Resurgence.transform.localPosition = new Vector3(0, 0, 10);
            // Play stays frozen until ResurgenceSure or ResurgenceNotSure sets timeScale back to
            // 1.
            Time.timeScale = 0f;
        }
    }

    /// <summary>
    /// Saves coins, shows the result screen and merges this run's score into the three stored best
    /// scores, highest first.
    /// </summary>
    private void End()
    {
        PlayerPrefs.SetInt("Coin", _Runner.coinCount);
        endingAnimation.gameObject.SetActive(true);
        endingAnimation.Play();
        isEnd = true;
        BackgroundMusicController.Instance.Play(BGM_Result);
        score[3] = _CloudsMove.Score;
        score[0] = PlayerPrefs.GetInt("Best Score1");
        score[1] = PlayerPrefs.GetInt("Best Score2");
        score[2] = PlayerPrefs.GetInt("Best Score3");

        // Inserts score[3] into the sorted top three by shifting lower entries down. Example:
        // bests of 50, 30 and 10 with a run score of 40 take the second branch and become 50, 40,
        // 30. A score below the third best changes nothing.
        if (score[3] >= score[2] && score[3] < score[1] )
        {
            score[2] = score[3];
        }
        else if (score[3] >= score[1] && score[3] < score[0])
        {
            score[2] = score[1];
            score[1] = score[3];
        }
        else if (score[3] >= score[0])
        {
            StartCoroutine(NewRecord());
            score[2] = score[1];
            score[1] = score[0];
            score[0] = score[3];
        }

        text[0].text = score[0].ToString();
        text[1].text = score[1].ToString();
        text[2].text = score[2].ToString();
        text[3].text = _CloudsMove.Score.ToString();
        PlayerPrefs.SetInt("Best Score1", score[0]);
        PlayerPrefs.SetInt("Best Score2", score[1]);
        PlayerPrefs.SetInt("Best Score3", score[2]);
    }

    private IEnumerator NewRecord()
    {
        // These waits use scaled time, so they pause while timeScale is 0.
        yield return new WaitForSeconds(1);
        newRecord.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        EffectMusicController.Instance.Play(JiLu);
    }

    private IEnumerator EndMove()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveBy(Ending, iTween.Hash("amount",new Vector3(0,-10,0),"time",0.5f,"easetype",iTween.EaseType.linear));
    }

    private void ResurgenceSure()
    {
        // The current cost is charged before resurgenceCount rises, so the next revival costs
        // twice as much.
        _Runner.coinCount -= (int)(100 * Mathf.Pow(2,resurgenceCount-1));
        resurgenceCount++;
        pauseButton.SetActive(true);
        safeButton.SetActive(true);
        superButton.SetActive(true);
        safeCloud.transform.position = new Vector3(-1.67137f, 4.014135f, -1);
        Runner.transform.position = new Vector3(-2.761736f, 5, 0);
        Resurgence.gameObject.transform.localPosition = new Vector3(0,-10,0);
        // Re-enabling the runner runs _Runner.OnEnable, which reloads the item counts and resets
        // isSuper and canControl.
        Runner.SetActive(true);
        _Runner.isSuper = false;
        superButton.SetActive(true);
        superButtonPicture.color = new Color(1,1,1);
        Time.timeScale = 1;
    }

    private void ResurgenceNotSure()
    {
        endingAnimation.gameObject.transform.position = deadPosition;
        Resurgence.gameObject.transform.localPosition = new Vector3(0, -10, 0);
        End();
        // Unlike the CheckEnd path, the result panel starts sliding at once, without EndMove's 0.5
        // s delay.
        iTween.MoveBy(Ending, iTween.Hash("amount", new Vector3(0, -10, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
        Time.timeScale = 1;
    }
    // Update is called once per frame
    void Update()
    {
        coinPrint.text = _Runner.coinCount.ToString();

        // The A key starts the run from the ready screen and restarts it once the run has ended.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!isStart && !isEnd && !isDeath)
            {
                GameStart();
            }
            if (isEnd)
            {
                Restart();
            }
        }
    }

    private void SoundSwitch()
    {
        // Both music and effect states are toggled together, but the icon set by CheckSound
        // follows only the music state.
        PlayerPrefsController.Instance.ChangeBgMusicState();
        PlayerPrefsController.Instance.ChangeSoundEffectState();
        CheckSound();
    }

    private void CheckSound()
    {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOff)
        {
            soundpicture.SetSprite("静音");
        }
        else
        {
            soundpicture.SetSprite("声音 1");
        }
    }
}
