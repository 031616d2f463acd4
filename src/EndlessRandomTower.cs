/*
 * Drives the endless-mode buy button. Each click draws a tower from the first five entries of the
 * level's tower library and asks EndlessGameUI to place it at a random spot. Start copies and
 * trims the library once. Every draw and name lookup then reads that list by fixed positions, so
 * positions 0–2 and 3–4 act as two groups. A countdown run from FixedUpdate waits a quiet period,
 * then checks whether the player can afford the price shown in cashText and has fewer than ten
 * towers; if so, it plays a prompt effect. Clicks and CheckMoney restart that countdown.
 */
using System.Collections.Generic;
using TeldeVio;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Core.Extensions;
using Core.Utilities;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System;
using System.Collections;
using TMPro;

public class EndlessRandomTower : Singleton<EndlessRandomTower>
{
    public Sprite buyBtnLevelUp;
    public Button randomBtn;

    [SerializeField] private TextMeshProUGUI cashText;

    protected List<Tower> towerArray = new List<Tower>();
    /// <summary>
    /// Rotating index used by getRTower and by the randomTower fallback. It cycles from 2 up to
    /// maxTower - 1 and then wraps back to 2, so it never yields positions 0 or 1.
    /// </summary>
    protected int rTowerIdx = 2;
    
    protected bool bSetBuyLvlUp;
    protected bool bCdTimeStart;
    protected float btnLvlUpCdTime;

    public static bool MAX_INTERNAL = false;
    public static readonly int MAX_TOWERDIS = 5;
    public static float SKILL_TOWER_TIME = 30f;

    protected int maxTower;
    protected System.Random mRandom;

    private int randomTotalWeight;
    
    private List<int> weightList;

    public Text NormalDesc;
    public Text SkillDesc;

    public ParticleSystem btnPS;
    // 倒计时
    private bool isCountStartDown;
    private float countDownTime;
    /// <summary>
    /// Seconds of countdown before CheckTower runs. It stays 5 until ReadJson replaces it with the
    /// configured value.
    /// </summary>
    private float countDownLimit =5f;
    public ParticleSystem needClickPS;

    private List<string> towerNameLis = new List<string>();
    
    /// <summary>
    /// Yields once per frame until the game config is loaded, then reads the countdown limit from
    /// battle entry 23.
    /// </summary>
    private IEnumerator ReadJson()
    {
        while (!GameConfig.JsonReadDone)
        {
            yield return 10;
        }
        countDownLimit = JsonDataCenter.GetById<battle>(23).value;
        Debug.Log("设置了倒计时："+countDownLimit);
    }
    
    // Use this for initialization
    void Start()
    {
        StartCoroutine(ReadJson());
        if (!EndlessLevelManager.instanceExists)
        {
            Debug.LogError("[UI] No level manager for tower list");
        }
        foreach (var tower in EndlessLevelManager.instance.TowerLibrary)
        {
            towerArray.Add(tower);
        }

        // Keeps only the first MAX_TOWERDIS entries: with a library of 7, the last two are removed
        // and maxTower ends at 5. Later code indexes positions up to 4 directly.
        maxTower = towerArray.Count;
        while (maxTower > MAX_TOWERDIS)
        {
            maxTower--;
            towerArray.RemoveAt(towerArray.Count - 1);
        }

        mRandom = new System.Random();
        bSetBuyLvlUp = false;
        bCdTimeStart = false;
        // Added from code so that ChangeBtnClickNormal and ChangeBtnClick can swap it out with
        // RemoveAllListeners, which clears only listeners added at runtime.
        randomBtn.onClick.AddListener(() => onClick(EFeatureTower.NULL));
        NormalDesc.text = string.Format("购买{0}级精灵", 1);
        Invoke("UpdateDescDisplay", 1f);
    }

    public void UpdateDescDisplay()
    {
        // Shows the level a purchase will get: 1 normally, 2 with GameConfig.IsUpgradeTowerLevel.
        // This matches the default level chosen in RandomPlaceTower.
        int level = 0;
        if (GameConfig.IsUpgradeTowerLevel)
        {
            level = 1;
        }

        NormalDesc.text = string.Format("购买{0}级精灵", level + 1);
    }

    public void ChangeBtnClickNormal()
    {
        randomBtn.onClick.RemoveAllListeners();
        randomBtn.onClick.AddListener(() => onClick(EFeatureTower.NULL));
    }

    public void ChangeBtnClick()
    {
        randomBtn.onClick.RemoveAllListeners();
        randomBtn.onClick.AddListener(() => onClick(EFeatureTower.NULL));
        // Both listeners run on each click, so the disabled sound plays alongside the normal
        // purchase attempt.
        randomBtn.onClick.AddListener(() => { AudioSourceManager.Ins.Play(AudioEnum.UIDisable); });
    }

    public List<Tower> towerList
    {
        get { return towerArray; }
    }

    public void actionTest()
    {
        multipara(
            (str, strnew) => { Debug.Log(str + strnew); },  "Mira");
    }

    protected void actadd(string str, string strnew)
    {
        Debug.Log("这是新增的Action String:" + str);
    }

    protected void multipara(Action<string, string> act, string p1)
    {
        var str = "Welcome to " + p1;

        // act becomes a combined delegate, so the passed lambda runs first and actadd second, both
        // with the same arguments.
        act += actadd;
        act(str, "MiraMira");
    }


    public Tower getRTower()
    {
        // Returns the tower at the rotating index, then advances it: with maxTower 5, successive
        // calls give positions 2, 3, 4, 2, and so on.
        var ret = towerArray[rTowerIdx];
        rTowerIdx++;
        if (rTowerIdx >= maxTower)
        {
            rTowerIdx = 2;
        }

        return ret;
    }

    public Tower getTowerByName(string name)
    {
        for (int i = 0; i < maxTower; i++)
        {
            if (name == towerArray[i].towerName)
            {
                return towerArray[i];
            }
        }

        // Only the first maxTower entries are searched. An unknown name falls back to a random
        // tower from positions 0–2.
        return GetRandomTower(EFeatureTower.NULL);
    }

    int GetRandomIndex(List<int> list, int totalWeight)
    {
        // Draws rand in [0, totalWeight) and returns the first index whose running sum exceeds it.
        // Example: weights [10, 30, 60] with rand 35 give sums 10, then 40, so index 1. When the
        // list sums to totalWeight, a result is always found; otherwise -1 can come back.
        int rand = mRandom.Next(0, totalWeight);
        int result = -1, sum = 0;

        for (int i = 0; i < list.Count; i++)
        {
            sum += list[i];

            if (sum > rand)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    // 随机 生成 Tower 
    public Tower GetRandomTower(EFeatureTower towerType, bool isRandom = false)
    {
        // 权重数组
        int[] towerWeight = new int[] {0, 1, 2, 3, 4};
        // Positions 0–2 are the normal group and 3–4 the featured group; isRandom draws uniformly
        // across all five. Random.Range with int bounds excludes the upper bound, so every
        // position of the chosen array can come up.
        if (!isRandom)
        {
            if (towerType == EFeatureTower.NULL)
            {
                towerWeight = new int[] {0, 1, 2};
            }
            else
            {
                towerWeight = new int[] {3, 4};
            }
        }

        int ran = Random.Range(0, towerWeight.Length);
        return towerArray[towerWeight[ran]];
    }
    



    public void onClick(EFeatureTower towerType)
    {
        if (GameConfig.IsNewbie)
        {
            AudioSourceManager.Ins.Play(AudioEnum.UI);
            btnPS?.Play();
            return;
        }

        if (EndlessGameUI.instance.tdBuyDisable)
        {
            // Flashes the price red. The tween's target is the colour just set, so it only keeps
            // it red for 0.2 s before CheckCurrencyEnough enables or disables the button.
            cashText.color = new Color(0.854902f, 0.1254902f, 0.1254902f);
            DOTween.To(() => cashText.color, v => cashText.color = v, cashText.color, 0.2f).OnComplete(CheckCurrencyEnough);
            return;
        }

        // 获得 塔
        AudioSourceManager.Ins.Play(AudioEnum.UI);
        Tower tmpTower = GetRandomTower(towerType);
        if (!tmpTower)
        {
            throw new Exception("未能成功产生Tower");
        }

        RandomPlaceTower(tmpTower, -1, -1, -1, -1, true);
        btnPS?.Play();
        // The first click after the prompt appeared stops it and restarts the countdown. Every
        // click resets the elapsed time to zero.
        if (!isCountStartDown)
        {
            needClickPS.Stop();
            isCountStartDown = true;
        }
        countDownTime = 0f;
    }

    public void SetCountDown(bool isOn,bool isReset =false)
    {
        isCountStartDown = isOn;
        if (isReset)
        {
            countDownTime = 0f;
            if (needClickPS.isPlaying)
            {
                needClickPS.Stop();
            }
        }
    }
    public void SetPS(bool isOn)
    {
        if (needClickPS.gameObject.activeSelf != isOn)
        {
            needClickPS.gameObject.SetActive(isOn);
        }
    }
    // 计时器
    private void FixedUpdate()
    {
        if (isCountStartDown)
        {
            countDownTime += Time.deltaTime;
            if (countDownTime >countDownLimit)
            {
                CheckTower();
                countDownTime = 0f;
            }
        }
    }

    private void CheckTower()
    {
        // Cash text that does not parse as an integer yields 0, so the price is treated as zero.
        int.TryParse(cashText.text.ToString(), out int value);
        int all = EndlessLevelManager.instance.Currency.currentCurrency;
        int towerNum = EndlessGameUI.instance.GetTowerNum();
        // Once the prompt plays, the countdown stops. It restarts only through onClick,
        // SetCountDown or CheckMoney.
        if (all >= value && towerNum <10)
        {
            isCountStartDown = false;
            needClickPS.Play();
        }
        
    }

    public void CheckMoney()
    {
        int.TryParse(cashText.text.ToString(), out int value);
        int all = EndlessLevelManager.instance.Currency.currentCurrency;
        // Acts only while the prompt is playing. If the player can no longer afford the price, the
        // prompt stops and the countdown starts again from zero.
        if (all < value)
        {
            if (needClickPS.isPlaying)
            {
                needClickPS.Stop();
                isCountStartDown = true;
                countDownTime = 0f;
            }
        }
    }

    private void CheckCurrencyEnough()
    {
        int.TryParse(cashText.text.ToString(), out int value);
        if (EndlessLevelManager.instance.Currency.currentCurrency >= value)
        {
            EndlessGameUI.instance.enableRandomTowerBtn();
        }
        else
        {
            EndlessGameUI.instance.disableRandomTowerBtn();
        }
    }



    public bool RandomPlaceTower(Tower tower, int level = -1, int cost = -1, int posx = -1, int posy = -1, bool isFirstAppear = false)
    {
        EndlessGameUI gameUI = EndlessGameUI.instance;

        if (gameUI.isBuilding)
        {
            gameUI.CancelGhostPlacement();
        }

        // -1 means no level was given: 1 with GameConfig.IsUpgradeTowerLevel, otherwise 0.
        if (level == -1)
        {
            level = GameConfig.IsUpgradeTowerLevel ? 1: 0 ;
        }

        return gameUI.RandomPlaceTower(tower, posx, posy, level, cost, false, isFirstAppear);
    }

    // 随机种出特殊精灵
    public void randomTower(int x, int y, int lvl, string tname = "")
    {
        int TIdx = 0;
        Tower tmpTower = null;
        if (tname == "")
        {
            // Redraws uniformly up to 20 times until it finds a tower without a feature. After
            // that it takes the next rotating index, as getRTower does, without checking that
            // tower's feature.
            TIdx = mRandom.Next(0, maxTower);
            int drawsLeft = 20;
            while (towerArray[TIdx].towerFeature != EFeatureTower.NULL)
            {
                TIdx = mRandom.Next(0, maxTower);
                drawsLeft--;
                if (drawsLeft <= 0)
                {
                    TIdx = rTowerIdx;
                    rTowerIdx++;
                    if (rTowerIdx >= maxTower)
                    {
                        rTowerIdx = 2;
                    }

                    Debug.LogError("超级循环发生了.");
                    break;
                }
            }

            tmpTower = towerArray[TIdx];
        }
        else
        {
            tmpTower = getTowerByName(tname);
        }

        // Passes the caller's position and level unchanged, with the flag that RandomPlaceTower
        // leaves false set to true.
        EndlessGameUI.instance.RandomPlaceTower(tmpTower, x, y, lvl, -1, true, false);
    }
}
