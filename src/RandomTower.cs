/*
 * Handles tower purchases in versus mode for both the player and the opponent. Each side draws
 * from its own copy of the first five library towers and places the result through GameUI. Draws
 * are weighted by configured posWeight entries that belong to list positions, not to towers. The
 * first draw loads these weights and shuffles both lists, and every draw moves the chosen tower to
 * the end of its list. Update counts the button down to LEVELUP_TOWER_TIME and then swaps its
 * sprite; from that time on, every placement for either side is at level 1 instead of 0.
 */
using System.Collections.Generic;
using System.Linq;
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
using TMPro;

public class RandomTower : Singleton<RandomTower>
{
    public Button randomBtn;

    public Image cdTimeBg;

    public TextMeshProUGUI cdTimeText;

    public Sprite buyBtnLevelUp;

    protected List<Tower> towerArray = new List<Tower>();
    protected List<Tower> aiTowerArray = new List<Tower>(); // 给other用的
    protected int rTowerIdx = 2;
    protected bool bSetBuyLvlUp;
    protected bool bCdTimeStart;
    protected float btnLvlUpCdTime;

    public static readonly int MAX_TOWERDIS = 5;

    public static float SKILL_TOWER_TIME = 30f;

    public static float LEVELUP_TOWER_TIME = 10f;

    public static bool MAX_INTERNAL = false;

    protected int maxTower;
    private bool firstDeploy;
    protected System.Random mRandom;

    private int randomTotalWeight;

    // 所有次数的 百分比之和 ，用于计算 随机 范围.
    private List<int> weightList;


    private bool isInitFightData;


    // Use this for initialization
    void Start()
    {
        if (!LevelManager.instanceExists)
        {
            Debug.LogError("[UI] No level manager for tower list");
        }

        foreach (var tower in LevelManager.instance.towerLibrary)
        {
            
            towerArray.Add(tower);
            aiTowerArray.Add(tower);
        }

        // Both lists are trimmed to the first MAX_TOWERDIS towers. Player and opponent start with
        // the same five and differ only through their separate shuffles and reorderings.
        maxTower = towerArray.Count;
        while (maxTower > MAX_TOWERDIS)
        {
            maxTower--;
            towerArray.RemoveAt(towerArray.Count - 1);
            aiTowerArray.RemoveAt(aiTowerArray.Count - 1);
        }

        mRandom = new System.Random();
        bSetBuyLvlUp = false;
        bCdTimeStart = false;
        cdTimeBg.gameObject.SetActive(false);
        cdTimeText.text = "";
    }

    public List<Tower> towerList
    {
        get { return towerArray; }
    }


    // Update is called once per frame
    void Update()
    {
        // gameStartTime is read as elapsed game seconds. At zero or below the match has not
        // started and nothing changes.
        float gameSeconds = UIStart.instance.gameStartTime;
        if (gameSeconds <= 0)
        {
            return;
        }

        // 必须时间值 > 0 才可以

        if (!bCdTimeStart && LEVELUP_TOWER_TIME - gameSeconds <= JsonDataCenter.TOWERLVLUP_CDTIME)
        {
            // Starts once the time left until LEVELUP_TOWER_TIME is within the configured
            // TOWERLVLUP_CDTIME. It is seeded with that remaining time, so a start at 7.2 s with
            // the level-up at 10 s counts down from 2.8.
            bCdTimeStart = true;
            btnLvlUpCdTime = LEVELUP_TOWER_TIME - gameSeconds;
            cdTimeBg.gameObject.SetActive(true);
        }

        // Past LEVELUP_TOWER_TIME the button switches to the level-up sprite and the countdown is
        // hidden. bSetBuyLvlUp makes this happen once and also stops the per-frame countdown
        // below.
        if (!bSetBuyLvlUp && gameSeconds > LEVELUP_TOWER_TIME)
        {
            bSetBuyLvlUp = true;
            randomBtn.GetComponent<Image>().sprite = buyBtnLevelUp;
            cdTimeBg.gameObject.SetActive(false);
            cdTimeText.text = "";
        }

        if (!bSetBuyLvlUp && bCdTimeStart)
        {
            btnLvlUpCdTime -= Time.deltaTime;
            // Rounded up, so 2.8 shows as 3s and 0.1 as 1s.
            string str = (int) Math.Ceiling(btnLvlUpCdTime) + "s";
            cdTimeText.text = str;
        }
    }


    public void actionTest()
    {
        multipara(
            (str, strnew) => { Debug.Log(str + strnew); },
            "Mira");
    }

    protected void actadd(string str, string strnew)
    {
        Debug.Log("这是新增的Action String:" + str);
    }

    protected void testList()
    {
        List<int> testList = new List<int>();
        testList.Add(10);
        testList.Add(15);
        testList.Add(20);
        testList.Add(30);
        testList.Add(100);

        int curIdx = 0;
        var resultStr = testList[0].ToString();
        // Starting from the first element already in the string, the loop appends the element at
        // curIdx after each true result of Next.
        bool next = testList.Next(ref curIdx, false);
        while (next)
        {
            resultStr += ",";
            resultStr += testList[curIdx];
            next = testList.Next(ref curIdx, false);
        }

        Debug.Log("The Final Test List String is:" + resultStr);
    }

    protected void multipara(Action<string, string> act, string p1)
    {
        var str = "Welcome to " + p1;

        // act becomes a combined delegate, so the lambda runs first and actadd second with the
        // same arguments.
        act += actadd;
        act(str, "MiraMira");
    }


    protected void testCode()
    {
    }

    public Tower getRTower()
    {
        // Returns the tower at the rotating index, then advances it through 2 to maxTower - 1
        // before wrapping back to 2.
        var ret = towerArray[rTowerIdx];
        rTowerIdx++;
        if (rTowerIdx >= maxTower)
        {
            rTowerIdx = 2;
        }

        return ret;
    }

    protected int customTowerBuy()
    {
        // Marks the first deploy and always returns 3.
        if (!firstDeploy)
        {
            firstDeploy = true;
        }


        return 3;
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

        // An unknown name falls back to a weighted draw of a tower without a feature from the
        // player's list. That draw also reorders the list.
        return GetRandomTower(false);
    }


    // 按钮 特效  scale
    public void onRandomButtonDown()
    {
        // The haptic pulse fires before the interactable check, so it also plays on a disabled
        // button.
        MMVibrationManager.Haptic(HapticTypes.MediumImpact);

        if (!randomBtn || !randomBtn.interactable)
        {
            return;
        }

        // Killing running tweens and resetting to scale 1 keeps repeated presses from starting on
        // an already shrunken button. The press then shrinks it to 0.92 over 0.15 s.
        randomBtn.transform.DOKill();
        randomBtn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        Sequence mSequence = DOTween.Sequence();
        Tweener t1 = randomBtn.transform.DOScale(0.92f, 0.15f);
        mSequence.Append(t1);
    }

    public void onTouchExit()
    {
        randomBtn.transform.DOKill();
        recoverBtnScale();
    }

    protected void recoverBtnScale()
    {
        randomBtn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    int GetRandomIndex(List<int> list, int totalWeight)
    {
        // Same running-sum draw: weights [10, 30, 60] with rand 35 give index 1.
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



    // 精灵的 随机 最新逻辑。20210505
    public Tower GetRandomTower(bool isOppo, bool onlySpawnElf = true)
    {
        // Runs on the first draw only. It copies each posWeight row's weight in order, plus their
        // total, then shuffles both tower lists. Weight i applies to whichever tower sits at
        // position i of a list.
        if (!isInitFightData)
        {
            isInitFightData = true;
            weightList = new List<int>();
            List<posWeight> result = JsonDataCenter.GetList<posWeight>().ToList();
            randomTotalWeight = 0;
            for (int i = 0; i < result.Count; i++)
            {
                weightList.Add(result[i].weight);
                randomTotalWeight += result[i].weight;
            }

            GameUtils.Shuffle(towerArray);
            GameUtils.Shuffle(aiTowerArray);
        }

        Tower curTower = null;
        var tList = isOppo ? aiTowerArray : towerArray;
        
        // 我需要出的是精灵
        if (onlySpawnElf)
        {
            // 统计我有几个精灵
            List<int> tIndexList = new List<int>();
            // Collects the positions of towers without a feature; only their weights take part
            // below.
            for (int i = 0; i < tList.Count; i++)
            {

                var tower = tList[i];
                   
                if (tower.towerFeature == EFeatureTower.NULL)
              {
                    tIndexList.Add(i);
                }
            }

            // 计算权重，统计其中的次数
            if (tIndexList.Count == 0)
            {
                // Returning null here makes onClick and randomOpponentTower throw.
                Debug.LogError("--------------------- 没有上阵精灵宝石 ---------------------");
                return null;
            }
            
            int totalWeight = 0;
            List<int> list = new List<int>();
            for (int i = 0; i < tIndexList.Count; i++)
            {
                totalWeight += weightList[tIndexList[i]];
                list.Add(weightList[tIndexList[i]]);
            }
            // A zero total falls back to a uniform pick. Example: positions [0, 3] with weights
            // [40, 10] give total 50; rand 12 picks position 0 and rand 45 picks position 3.
            int index = totalWeight == 0 ? mRandom.Next(0, tIndexList.Count) : GetRandomIndex(list, totalWeight);
            curTower = tList[tIndexList[index]];
        }
        else
        {
            // Uses every configured weight against the list; the returned index is a list
            // position.
            int curIdx = randomTotalWeight == 0 ? mRandom.Next(0, tList.Count) : GetRandomIndex(weightList, randomTotalWeight);
            curTower = tList[curIdx];
        }

        // Moves the chosen tower to the end. With [A, B, C] weighted 50, 30, 20 and A chosen, the
        // list becomes [B, C, A], so B now carries weight 50.
        tList.Remove(curTower);
        tList.Add(curTower);
 
        return curTower;
    }

    public void onClick()
    {
        testCode();
        recoverBtnScale();

        // 获得 塔
        Tower tmpTower = GetRandomTower(false, UIStart.instance.gameStartTime <= SKILL_TOWER_TIME);
        if (!tmpTower)
        {
            throw new System.Exception("未能成功产生Tower");
        }

        RandomPlaceTower(tmpTower, false);
    }

    /// <summary>
    /// allTower true lets the opponent draw any tower; false limits it to towers without a feature.
    /// </summary>
    public Tower randomOpponentTower(bool allTower = true)
    {
        // 获得 塔
        Tower tmpTower = GetRandomTower(true, !allTower);
        if (!tmpTower)
        {
            throw new System.Exception("未能成功产生Tower");
        }

        RandomPlaceTower(tmpTower, true);

        return tmpTower;
    }

    public void RandomPlaceTower(Tower tower, bool isOpponent)
    {
        GameUI mgameUI = GameUI.instance;

        // Opponent placements skip the ghost-placement cancel and go through RandomOpponentTower,
        // with the same level rule as the player.
        if (isOpponent)
        {
            if (UIStart.instance.gameStartTime >= LEVELUP_TOWER_TIME)
            {
                mgameUI.RandomOpponentTower(tower, -1, -1, 1);
            }
            else
            {
                mgameUI.RandomOpponentTower(tower, -1, -1, 0);
            }

            return;
        }

        if (mgameUI.isBuilding)
        {
            mgameUI.CancelGhostPlacement();
        }

        // 购买 固定逻辑
        if (UIStart.instance.gameStartTime >= LEVELUP_TOWER_TIME)
        {
            // From LEVELUP_TOWER_TIME on, purchases are placed at level 1; before it, at level 0.
            mgameUI.RandomPlaceTower(tower, -1, -1, 1, false);
        }
        else
        {
            mgameUI.RandomPlaceTower(tower, -1, -1, 0, false);
        }
    }

    // 随机种出特殊精灵
    public void randomTower(int x, int y, int lvl, string tname = "")
    {
        int TIdx = 0;
        Tower tmpTower = null;
        if (tname == "")
        {
            // Redraws up to 20 times for a tower without a feature, then falls back to the
            // rotating index without checking that tower's feature.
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

        // Places at the caller's position and level, with the flag set to true, unlike button
        // purchases.
        GameUI.instance.RandomPlaceTower(tmpTower, x, y, lvl, true);
    }

}
