/*
 * Runs the start and end of an endless-mode match. Awake reads the saved guide flag to choose
 * newbie mode. Start subscribes to the level manager and the event center, then either shows the
 * guide or arms the countdown that Update runs down before starting the level. In guide mode, each
 * placed guide tower broadcasts the next guide event, and the wave events call into
 * EndlessLevelManager. OnGameOver stops the GameStartTime clock and waits for GameOverEnd before
 * it builds the result panel.
 */
using System.Collections.Generic;
using Core.Utilities;
using MoreMountains.NiceVibrations;
using TeldeVio;
using TMPro;
using TowerDefense.Level;
using TowerDefense.UI.HUD;
using UnityEngine;

/// <summary>
/// 无尽模式的开始与暂停: 3-2-1倒计时后开始关卡, 新手则开启新手引导并由引导事件推进关卡;
/// 通过最后一关或游戏结束后(LevelCompleted)显示结束动画和结算面板.
/// </summary>
public class EndlessUIStart : Singleton<EndlessUIStart>
{
    public TextMeshProUGUI countDownText;
    public GameObject uiMask;
    public GameObject darkGround;
    public GameObject guide;
    public GameObject gameOverPanel;
    public TextMeshProUGUI skillCountText;
    //新手引导中木,火,水三个精灵上阵的格子
    public IntVector2[] guideTowerPos;

    public bool beginDragStep;
    public bool guideFourthWaveStep;

    public bool IsGameRunning { get; private set; }
    public float GameStartTime { get; private set; }

    private bool bCountDown;
    /// <summary>
    /// Starts at 4 so that 3, 2, 1 and GO! each show for about one second: 4 to 3 shows 3, 3 to 2
    /// shows 2, 2 to 1 shows 1, 1 to 0 shows GO!, and at 0 or below the level starts.
    /// </summary>
    private float secToDo = 4;
    /// <summary>
    /// Lets GuideFinish tell its first call, which starts the last guided wave, apart from its
    /// second call, which ends newbie mode.
    /// </summary>
    private bool guideFourthWaveStarted;
    /// <summary>
    /// Kept as a field so that OnDestroy removes exactly the delegate instances that Start
    /// registered.
    /// </summary>
    private Dictionary<EventType, EventBase.CallBack> guideEvents;
    //能量技能: 每次消耗100能量, 以火技能精灵(401)的技能攻击全部波次线
    private const int SkillEnergy = 100, FireSkillId = 401;

    protected override void Awake()
    {
        base.Awake();
        // GetInt returns 0 for a missing key, so a first run counts as a newbie, and so does any
        // stored value other than 1.
        GameConfig.IsNewbie = PlayerPrefs.GetInt("GemBattleGuide") != 1;
        // Holds the starting value after GuideFinish clears IsNewbie, so ShowFinalPanel still
        // knows to subtract the guided levels.
        GameConfig.IsNewbieStart = GameConfig.IsNewbie;
        //升级面板和技能升级增益只作用于本局
        GameConfig.IsUpgradeTowerLevel = false;
        GameConfig.SkillLevel = 0;
    }

    void Start()
    {
        EndlessLevelManager.instance.LevelCompleted += OnGameOver;
        EventCenter.Ins.Add<int>((int)EventType.GuideEnergyUp, GuideEnergyUp);
        // Guide energy and normal energy are added the same way, through one handler.
        EventCenter.Ins.Add<int>((int)EventType.EnergyUp, GuideEnergyUp);
        guideEvents = new Dictionary<EventType, EventBase.CallBack>
        {
            { EventType.WoodEntered, () => CreateGuideTower("BlinkTower", 0, 2, EventType.CreateWoodLv2) },
            { EventType.FireEntered, () => CreateGuideTower("GrowUpTower", 1, 1, EventType.CreateFireLv1) },
            { EventType.WaterEntered, () => CreateGuideTower("CopyCatTower", 2, 1, EventType.CreateWaterLv1) },
            { EventType.CreateFirstWave, () => EndlessLevelManager.instance.StartLevel() },
            { EventType.CreateThirdWave, CreateThirdWave },
            { EventType.CreateFourthWave, () => EndlessLevelManager.instance.NewbieUpdateLevel() },
            { EventType.SkillReleaseDone, () => EndlessLevelManager.instance.RestartWave() },
            { EventType.GuideFinish, GuideFinish },
        };
        // Every guide step is registered under its event id; OnDestroy walks the same dictionary
        // to unregister them.
        foreach (var pair in guideEvents)
        {
            EventCenter.Ins.Add((int)pair.Key, pair.Value);
        }

        countDownText.text = "";
        ShowSkillCount();
        // In guide mode there is no countdown, and the level starts only when the guide broadcasts
        // CreateFirstWave.
        if (GameConfig.IsNewbie)
        {
            HideUIMask();
            guide.SetActive(true);
        }
        else
        {
            ShowUIMask();
            bCountDown = true;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventCenter.Ins.Remove<int>((int)EventType.GuideEnergyUp, GuideEnergyUp);
        EventCenter.Ins.Remove<int>((int)EventType.EnergyUp, GuideEnergyUp);
        foreach (var pair in guideEvents)
        {
            EventCenter.Ins.Remove((int)pair.Key, pair.Value);
        }
    }

    void Update()
    {
        // GameStartTime counts only the seconds spent running, so it stops between Pause and
        // Restart.
        if (IsGameRunning)
        {
            GameStartTime += Time.deltaTime;
        }
        if (!bCountDown)
        {
            return;
        }

        secToDo -= Time.deltaTime;
        // Each frame chooses a label from the remaining time; for example, at 2.4 seconds left the
        // second branch shows 2 with a medium haptic.
        if (secToDo >= 3)
            SetCountDownText("3", HapticTypes.SoftImpact);
        else if (secToDo >= 2)
            SetCountDownText("2", HapticTypes.MediumImpact);
        else if (secToDo >= 1)
            SetCountDownText("1", HapticTypes.HeavyImpact);
        else if (secToDo > 0)
        {
            SetCountDownText("GO!", HapticTypes.HeavyImpact);
            // The mask is already hidden while GO! shows, so the board is visible before the level
            // starts.
            HideUIMask();
        }
        else
        {
            // bCountDown is cleared first, so StartLevel runs exactly once and later frames return
            // early.
            bCountDown = false;
            countDownText.text = "";
            HideUIMask();
            IsGameRunning = true;
            EndlessLevelManager.instance.StartLevel();
        }
    }

    void SetCountDownText(string text, HapticTypes haptic)
    {
        // Update calls this every frame, so comparing the text makes each label and its vibration
        // fire only once.
        if (countDownText.text == text)
            return;
        countDownText.text = text;
        MMVibrationManager.Haptic(haptic);
    }

    public void Pause()
    {
        IsGameRunning = false;
    }

    public void Restart()
    {
        IsGameRunning = true;
    }

    public void ShowUIMask()
    {
        uiMask.SetActive(true);
    }

    public void HideUIMask()
    {
        uiMask.SetActive(false);
    }

    public void SetDarkGround(bool dark)
    {
        darkGround.SetActive(dark);
    }

    public void GuideEnergyUp(int energy)
    {
        GameConfig.EnergyCount += energy;
        ShowSkillCount();
    }

    //能量技能按钮; 无限技能时不消耗能量
    public void ReleaseFireSkill()
    {
        // Below 100 energy nothing happens and no energy is spent.
        if (GameConfig.EnergyCount < SkillEnergy)
            return;
        if (!GameConfig.InfiniteSkill)
            GameConfig.EnergyCount -= SkillEnergy;
        ShowSkillCount();
        EndlessWaveLineManager.instance.PlayAllWaveLineEffect();
        AgentInsManager.instance.ExecAllWavelineAttack(FireSkillId, GameConfig.SkillLevel, false);
    }

    void ShowSkillCount()
    {
        // Integer division shows the number of full charges; 250 energy shows 2.
        skillCountText.text = (GameConfig.EnergyCount / SkillEnergy).ToString();
    }

    //新手引导: 拖上阵的精灵图片换成真正的塔
    void CreateGuideTower(string towerName, int posIndex, int level, EventType next)
    {
        // The tower is placed at the guide cell for this element, then the next guide event is
        // broadcast so the guide chain continues.
        EndlessGameUI.instance.PlaceTowerForce(EndlessRandomTower.instance.getTowerByName(towerName), guideTowerPos[posIndex], level);
        EventCenter.Ins.BroadCast((int)next);
    }

    //第二关: 出怪5只后暂停, 引导交换精灵位置
    void CreateThirdWave()
    {
        // Set before NewbieUpdateLevel so the flag is already true while that call runs.
        beginDragStep = true;
        EndlessLevelManager.instance.NewbieUpdateLevel();
    }

    //警告闪烁之后开始最后一关引导; 引导结束时再次收到, 之后按正常关卡继续
    void GuideFinish()
    {
        if (!guideFourthWaveStarted)
        {
            guideFourthWaveStarted = true;
            guideFourthWaveStep = true;
            EndlessLevelManager.instance.NewbieUpdateLevel();
        }
        else
        {
            // IsNewbieStart stays true, so the final panel still subtracts the guided levels.
            GameConfig.IsNewbie = false;
        }
    }

    void OnGameOver()
    {
        Pause();
        // The listener is added only at game over, and before the panel is created, so a
        // GameOverEnd that the panel raises is not missed.
        EventCenter.Ins.Add((int)EventType.GameOverEnd, ShowFinalPanel);
        Instantiate(gameOverPanel, transform);
    }

    void ShowFinalPanel()
    {
        // Unsubscribing first means each GameOverEnd builds at most one final panel.
        EventCenter.Ins.Remove((int)EventType.GameOverEnd, ShowFinalPanel);
        EndlessWaveManager waveManager = EndlessLevelManager.instance.WaveManager;
        // A run that began in guide mode subtracts the guided levels; for example, Level 7 with
        // NewbieTotalLevel 3 shows level 4.
        int level = GameConfig.IsNewbieStart ? waveManager.Level - EndlessPortData.NewbieTotalLevel : waveManager.Level;
        // The wave number shown is 1-based and capped at TotalWaves; with 5 waves, index 4 shows 5
        // and any later index also shows 5.
        string waveInfo = string.Format("{0}关 {1}波", level, Mathf.Min(waveManager.CurrentWaveIndex + 1, waveManager.TotalWaves));
        GameObject finalPanel = Instantiate(Resources.Load<GameObject>("UI/Final/FinalPanel"), transform);
        finalPanel.GetComponent<FinalPanel>().SetData(waveInfo, EndlessScoreData.CurrentSocre);
    }
}
