/*
 * Drives the tutorial as a chain of steps. ChangeStep records currentStep and runs that step,
 * which passes dialogue lines from allGuideDic to the GuidePanelNew panel. The step then continues
 * either through a panel callback or by waiting for a level event registered in Start. Event
 * handlers choose their lines by indexing allGuideDic with currentStep, so each one relies on the
 * step before it having already been entered. Finish unlocks towers, broadcasts GuideFinish,
 * records completion and destroys this object, whose OnDestroy unregisters every listener.
 */
using System.Collections.Generic;
using DG.Tweening;
using Core.Utilities;
using UnityEngine;
using UnityEngine.UI;
using TeldeVio;
using Core;

public class GuideCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Ins returns null until then.
    /// </summary>
    private static GuideCtrl ins;

    private GuidePanelNew panel;

    /// <summary>
    /// Maps each step to its dialogue lines. It is built in Awake so that Init, called from Start,
    /// can read it.
    /// </summary>
    private Dictionary<GuideEnum, string[]> allGuideDic;

    private GuideEnum currentStep;

    public static GuideCtrl Ins
    {
        get { return ins; }
    }

    private void Awake()
    {
        ins = this;
        AddDic();
        currentStep = GuideEnum.None;
        // The panel is added at runtime to this same GameObject, so it is destroyed with it in
        // Finish.
        panel = gameObject.AddComponent<GuidePanelNew>();
    }

    private void Start()
    {
        // Statistics(5) is reported here and Statistics(6) in Step1Finish. GuideStep reports run
        // from 1 to 7 as the steps advance.
        TDAA_SDKManager.Ins.Statistics(5);
        // Listeners are registered after Init. Step1 continues only through a panel callback, so
        // it needs no event.
        Init(0);
        EventCenter.Ins.Add((int)EventType.CreateWoodLv2, CreateWoodLv2);
        EventCenter.Ins.Add((int)EventType.KillDone, KillDone);
        EventCenter.Ins.Add((int)EventType.CreateFireLv1, CreateFireLv1);
        EventCenter.Ins.Add((int)EventType.CreateWaterLv1, CreateWaterLv1);
        EventCenter.Ins.Add((int)EventType.DragStep, DragStep);
        EventCenter.Ins.Add((int)EventType.KillSecondDone, KillSecondDone);
        EventCenter.Ins.Add((int)EventType.KillThirdDone, KillThirdDone);
        EventCenter.Ins.Add((int)EventType.CreateFourthWaveDone, CreateFourthWaveDone);
    }

    private void OnDestroy()
    {
        // Each Remove uses the same delegate as its Add in Start, so the listener is actually
        // unregistered.
        EventCenter.Ins.Remove((int)EventType.CreateWoodLv2, CreateWoodLv2);
        EventCenter.Ins.Remove((int)EventType.KillDone, KillDone);
        EventCenter.Ins.Remove((int)EventType.CreateFireLv1, CreateFireLv1);
        EventCenter.Ins.Remove((int)EventType.CreateWaterLv1, CreateWaterLv1);
        EventCenter.Ins.Remove((int)EventType.DragStep, DragStep);
        EventCenter.Ins.Remove((int)EventType.KillSecondDone, KillSecondDone);
        EventCenter.Ins.Remove((int)EventType.KillThirdDone, KillThirdDone);
        EventCenter.Ins.Remove((int)EventType.CreateFourthWaveDone, CreateFourthWaveDone);
    }

    #region 新手引导-状态控制

    /// <summary>
    /// The step argument is not read; the tutorial always begins at Step1, and new towers stay
    /// locked until Finish.
    /// </summary>
    public void Init(int step)
    {
        ChangeStep(GuideEnum.Step1);
        GameConfig.CanOpenNewTower = false;
    }

    private void AddDic()
    {
        allGuideDic = new Dictionary<GuideEnum, string[]>();
        allGuideDic.Add(GuideEnum.Step1, new string[2] { "对面的怪物要发动攻击了，训练师大人，请做好防御准备", "我给您准备了一份宝箱大礼，打开试试" });
        allGuideDic.Add(GuideEnum.Step2, new string[2] { "点击按钮购买精灵", "再购买一个" });
        allGuideDic.Add(GuideEnum.Step3, new string[3] { "玉米枪手单体输出高，能有效克制$单位", "看到走路慢吞吞的怪，就用玉米枪手对付它吧！", "接下来该换我亲自上阵了" });
        allGuideDic.Add(GuideEnum.Step4, new string[1] { "点击按钮购买精灵" });
        allGuideDic.Add(GuideEnum.Step5, new string[3] { "对付%敌人，我的`是最合适的", "请交换我和玉米枪手的位置！以后也可以随时交换哦", "最后的伙伴已经达到战场，看看它是谁吧" });
        allGuideDic.Add(GuideEnum.Step6, new string[1] { "点击按钮购买精灵" });
        allGuideDic.Add(GuideEnum.Step7, new string[3] { "不好，敌人太多了", "试着用技能秒杀全部敌人吧！", "对付不同敌人，用&效果更好，请继续战斗吧，训练师" });
    }

    public void ChangeStep(GuideEnum step)
    {
        currentStep = step;
        // None only sets currentStep and runs nothing. Finish can be reached here or called
        // directly.
        switch (currentStep)
        {
            case GuideEnum.Step1:
                Step1();
                break;

            case GuideEnum.Step2:
                Step2();
                break;

            case GuideEnum.Step3:
                Step3();
                break;

            case GuideEnum.Step4:
                Step4();
                break;

            case GuideEnum.Step5:
                Step5();
                break;

            case GuideEnum.Step6:
                Step6();
                break;

            case GuideEnum.Step7:
                Step7();
                break;

            case GuideEnum.Finish:
                Finish();
                break;
        }
    }

    /// <summary>
    /// 步骤1 ：对话---开箱---玉米
    /// </summary>
    private void Step1()
    {
        CommonDebugHelper.DebugError("步骤1 :对话---开箱---玉米");
        panel.Step1(allGuideDic[currentStep], Step1Finish);
    }

    private void Step1Finish()
    {
        Debug.Log("玉米组件展示结束，打点");
        TDAA_SDKManager.Ins.GuideStep(1);
        TDAA_SDKManager.Ins.Statistics(6);
        ChangeStep(GuideEnum.Step2);
    }

    /// <summary>
    /// 步骤2：购买---购买---合成---上阵
    /// </summary>
    private void Step2()
    {
        CommonDebugHelper.DebugError("步骤2：购买---购买---合成---上阵");
        // Step2 passes no callback; it advances only when the level raises CreateWoodLv2.
        panel.Step2(allGuideDic[currentStep]);
    }

    /// <summary>
    /// 开始拖拽木属性宝石
    /// </summary>
    public void BeginDrag()
    {
        panel.RimWood1();
    }

    /// <summary>
    /// 结束拖拽木属性宝石
    /// </summary>
    public void EndDrag()
    {
        panel.RimWood2();
    }

    /// <summary>
    /// 添加卡牌--卡牌进场
    /// </summary>
    public void AddCard()
    {
        panel.AddCard();
    }

    /// <summary>
    /// 第一波3643，创建玉米枪手2级，
    /// </summary>
    private void CreateWoodLv2()
    {
        panel.OnWoodAttackPos();
        ChangeStep(GuideEnum.Step3);
    }

    /// <summary>
    /// 步骤3 ：对话---出兵后杀光---对话---展示火鸡
    /// </summary>
    public void Step3()
    {
        CommonDebugHelper.DebugError("步骤3 ：对话---出兵后杀光---对话---展示火鸡");
        Debug.Log("玉米上阵了，打点");
        TDAA_SDKManager.Ins.GuideStep(2);
        // Only the first two lines are shown here. Line 2 waits for the KillDone event in KillDone.
        string[] tmpStr = new string[2] { allGuideDic[currentStep][0], allGuideDic[currentStep][1] };
        panel.Step3(tmpStr, AfterTalk);
    }

    /// <summary>
    /// 玉米对话后面播放的逻辑
    /// </summary>
    private void AfterTalk()
    {
        panel.Step3AfterTalk();
        // The first wave is requested only after the dialogue, and clearing it comes back as
        // KillDone.
        EventCenter.Ins.BroadCast((int)EventType.CreateFirstWave);
    }

    /// <summary>
    /// 第一波13795，杀光火鸡部队
    /// </summary>
    private void KillDone()
    {
        // currentStep is still Step3 here, and its array has three lines, so index 2 is the line
        // Step3 held back.
        string[] tmpStr = new string[1] { allGuideDic[currentStep][2] };
        panel.CloseSkillImage();
        panel.Step3(tmpStr, OpenBoxFire);
    }

    /// <summary>
    /// 玉米说话结束，打开火鸡宝箱，箱子头顶搭配文字
    /// </summary>
    private void OpenBoxFire()
    {
        // Step4 is entered only when the panel's box sequence calls back.
        panel.Step3_3(() => { ChangeStep(GuideEnum.Step4); });
    }

    /// <summary>
    /// 步骤4 ：开箱---（充能释放？---？）
    /// </summary>
    public void Step4()
    {
        Debug.Log("火鸡组件展示完毕，打点");
        TDAA_SDKManager.Ins.GuideStep(3);
        panel.Step4(allGuideDic[currentStep]);
    }

    /// <summary>
    /// 第二波12440（3）（8），创建火鸡枪手1级
    /// </summary>
    private void CreateFireLv1()
    {
        panel.OnFireAttackPos();
        ChangeStep(GuideEnum.Step5);
    }

    /// <summary>
    /// 步骤5 ：对话---拖动---杀光---对话---展示雪糕
    /// </summary>
    public void Step5()
    {
        Debug.Log("火鸡上阵了，打点");
        TDAA_SDKManager.Ins.GuideStep(4);
        // Step5 has no panel call of its own. It waits for the level to raise DragStep, which
        // reaches DragStep.
        EventCenter.Ins.BroadCast((int)EventType.CreateThirdWave);
    }

    /// <summary>
    /// 出现33333后，关卡触发EventType.DragStep，二技能释放引导
    /// </summary>
    private void DragStep()
    {
        string[] tmpStr = new string[2] { allGuideDic[currentStep][0], allGuideDic[currentStep][1] };
        panel.Step5(tmpStr);
    }

    /// <summary>
    /// 开始拖拽水属性宝石
    /// </summary>
    public void BeginDrag5_1()
    {
        panel.Step5Drag(1);//开始拖拽
    }

    /// <summary>
    /// 结束拖拽水属性宝石
    /// </summary>
    public void EndDrag5_1()
    {
        panel.Step5Drag(0);
    }

    /// <summary>
    /// 拖拽宝石释放技能后调用，释放第二技能后调用
    /// </summary>
    public void DragDone()
    {
        // Dragging is switched off before SkillReleaseDone is broadcast.
        GameConfig.CanDragTower = false;
        CommonDebugHelper.Debug("结束拖拽");
        panel.Step5Drag(2);
        EventCenter.Ins.BroadCast((int)EventType.SkillReleaseDone);
    }

    /// <summary>
    /// 第3波，13283，杀光雪糕部队
    /// </summary>
    private void KillSecondDone()
    {
        // currentStep is Step5 at this point; index 2 is the third of its three lines.
        string[] tmpStr = new string[1] { allGuideDic[currentStep][2] };
        panel.Step5Talk(tmpStr, OpenBoxWater);
    }

    /// <summary>
    /// 玉米说话结束，打开雪糕宝箱，箱子头顶搭配文字
    /// </summary>
    private void OpenBoxWater()
    {
        panel.Step5_7(() => ChangeStep(GuideEnum.Step6));
    }

    /// <summary>
    /// 步骤6 ：开箱--对话---展示豆芽菜
    /// </summary>
    public void Step6()
    {
        Debug.Log("展示雪糕完毕，打点");
        TDAA_SDKManager.Ins.GuideStep(5);
        panel.Step6(allGuideDic[currentStep]);
    }

    /// <summary>
    /// 第4波，11470，创建雪糕枪手1级
    /// </summary>
    private void CreateWaterLv1()
    {
        panel.OnWaterAttackPos();
        // Does not change the step: currentStep stays Step6 until KillThirdDone moves to Step7.
        EventCenter.Ins.BroadCast((int)EventType.CreateFourthWave);
    }

    /// <summary>
    /// 第5波，15553/17507，杀光后
    /// </summary>
    private void KillThirdDone()
    {
        ChangeStep(GuideEnum.Step7);
    }

    /// <summary>
    /// 步骤7：杀光---对话---点击技能按钮
    /// </summary>
    public void Step7()
    {
        Debug.Log("第三关杀完怪了，打点");
        TDAA_SDKManager.Ins.GuideStep(6);
        // Step7 only updates the panel. Its dialogue waits for CreateFourthWaveDone.
        panel.Step7();
    }

    /// <summary>
    /// 第6波开始，12467 / 15553 / 17507
    /// </summary>
    private void CreateFourthWaveDone()
    {
        string[] tmpStr = new string[2] { allGuideDic[currentStep][0], allGuideDic[currentStep][1] };
        panel.Step7Talk(tmpStr, Step7AfterTalk);
    }

    /// <summary>
    /// 乐乐7说话之后
    /// </summary>
    private void Step7AfterTalk()
    {
        string[] tmpStr = new string[1] { allGuideDic[currentStep][2] };
        // Finish is called directly, so currentStep stays Step7 rather than becoming Finish.
        panel.SkillRelease(tmpStr, Finish);
    }

    /// <summary>
    /// 结束引导
    /// </summary>
    private void Finish()
    {
        Debug.Log("新手指导已经完成了");
        Debug.Log("完成新手引导，打点");

        TDAA_SDKManager.Ins.GuideStep(7);

        // Both tower flags are opened here; CanOpenNewTower was set to false in Init.
        GameConfig.CanOpenNewTower = true;
        GameConfig.CanBuyNewTower = true;
        panel.FinishGuide();
        Singleton<EndlessRandomTower>.instance.SetCountDown(false, true);
        EventCenter.Ins.BroadCast((int)EventType.GuideFinish);
        // The GemBattleGuide key is set to 1 only here, after GuideFinish is broadcast.
        PlayerPrefs.SetInt("GemBattleGuide", 1);
        // Destroying the object triggers OnDestroy, which removes all the event listeners.
        Destroy(gameObject);
    }

    public void OnFinishOneStep()
    {
    }

    #endregion 新手引导-状态控制
}
