/*
 * Runs a scripted tutorial on a UI panel. Each public Step method shows dialogue through
 * CharForeach, then points at one target (the tower buy button, a card, a tower slot or the skill
 * button) and waits for the player. It points with a RectGuidance mask, a rim frame with tip text
 * and a looping hand tween. Clicks return through EventTriggerListener handlers added here, while
 * drag stages advance through public methods such as AddCard and OnWoodAttackPos. Awake caches
 * children and rescales card and slot positions, and Start shifts them by half the panel's bottom
 * offset; later steps rely on both having run. The callBack field is shared: Step1, Step7Talk and
 * SkillRelease each overwrite it, so the latest assignment decides what the next finish invokes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TeldeVio;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanelNew : MonoBehaviour
{
    GameObject tipsUI;
    CharForeach charForeach;

    /// <summary>
    /// Shared completion handler. Step1Finish and OnClickFinish invoke whatever was stored last.
    /// </summary>
    System.Action callBack;
    GuideBox boxPanel;

    RectGuidance guidance;
    RectTransform image_Rim_Rect;//金手指的引导框
    GameObject particle_1;
    GameObject particle_2;
    RectTransform image_Tip_Rect;//金手指的引导框-提示
    Text text_Tip;//金手指的引导框-提示文本
    Vector2 towerBuyBtnPos;
    /// <summary>
    /// Padding added to the target's scaled size to get the rim size, so a 100x100 target at scale
    /// 1 gets a 130x130 rim.
    /// </summary>
    Vector2 rimOffset = new Vector2(30, 30);
    Image warningImg;
    /// <summary>
    /// Set in Start from the panel's offsetMin with y halved. It is subtracted from rim positions
    /// of the two named buttons and passed to RectGuidance for other targets, so steps must not run
    /// before Start.
    /// </summary>
    Vector2 tmpOffect;
    GameObject towerBuyBtn;
    /// <summary>
    /// Tip texts for the current buy-button step. Index 0 is shown first; Step2 also reads index 1
    /// after the first wood card appears, so its array needs at least two entries.
    /// </summary>
    string[] strArray;
    GameObject offectBackground;
    /// <summary>
    /// Fixed rim and guidance position used whenever the target object is named SkillBtn, instead
    /// of reading that button's own anchored position.
    /// </summary>
    Vector2 skillBtnPos = new Vector2(459, 121);

    ImageTowerPos towerPos;
    ImageTowerPos towerPos2;
    ImageTowerPos towerPos3;
    ImageWood wood1;
    ParticleSystem wood1PS1;
    ImageWood2 wood2;
    ParticleSystem wood2PS1;
    ImageFire1 fire;
    ParticleSystem firePS1;
    ImageWater water;
    ParticleSystem waterPS1;

    Image tmpMask;
    Button finishBtn;
    Image finishImg;
    Canvas skillCanvas;

    /// <summary>
    /// Counts fade legs in the warning flash. It runs from 1 to 6, and reaching 6 ends the flash.
    /// </summary>
    int colorCount;

    Button skillBtn;

    /// <summary>
    /// Dialogue held by SkillRelease until the delayed LaterShow runs two seconds later.
    /// </summary>
    string[] laterStr;
    RectTransform dragHandImg;

    /// <summary>
    /// Caches every child the steps use, creates the guidance mask and converts outside positions
    /// into this panel's space. Each Find assumes the named child exists.
    /// </summary>
    private void Awake()
    {
        tmpMask = transform.GetComponent<Image>();
        tipsUI = transform.Find("Tips").gameObject;
        // Keeps the dialogue UI drawn above every other child of the panel.
        tipsUI.transform.SetAsLastSibling();
        charForeach = tipsUI.GetComponent<CharForeach>();
        boxPanel = transform.Find("BoxPanel").GetComponent<GuideBox>();


        // Creates the guidance mask at sibling index 1, so it draws behind later children such as
        // the tips UI, and leaves it hidden until InitRectGuidance shows it.
        GameObject tmp = GameObject.Instantiate(Resources.Load<GameObject>("GuideFile/RectGuidance_Panel"), transform);
        if (tmp != null)
        {
            tmp.transform.SetSiblingIndex(1);
            guidance = tmp.GetComponent<RectGuidance>();
            guidance.gameObject.SetActive(false);
        }
        else { Debug.LogError("遮罩生成失败了"); }

        towerBuyBtn = GameObject.Find("UICamera/BottomCanvas/Panel/TowerBuyBtn");
        RectTransform towerBtnRect = towerBuyBtn.GetComponent<RectTransform>();
        RectTransform canvasScaler = transform.parent.parent.GetComponent<RectTransform>();
        // Shifts the buy button's anchored y down by half the canvas height. For example, anchored
        // (0, 100) on a canvas 1080 high gives (0, -440).
        float tmpTowerBuyBtnY = towerBtnRect.anchoredPosition.y - (canvasScaler.sizeDelta.y * 0.5f);
        towerBuyBtnPos = new Vector2(towerBtnRect.anchoredPosition.x, tmpTowerBuyBtnY);

        image_Rim_Rect = transform.Find("Image_Rim").GetComponent<RectTransform>();
        particle_1 = image_Rim_Rect.transform.Find("Particle System Small").gameObject;
        particle_2 = image_Rim_Rect.transform.Find("Particle System Big").gameObject;
        offectBackground = transform.Find("OffectImage").gameObject;
        offectBackground.SetActive(false);
        image_Tip_Rect = transform.Find("Image_Tip").GetComponent<RectTransform>();
        text_Tip = image_Tip_Rect.transform.Find("Text").GetComponent<Text>();
        SetRimActive(false);

        // The rescale factor is this ratio divided by the canvas x scale. A canvas scale of 0.05
        // gives 0.0667 / 0.05 = 1.33, so every card and slot anchored position below is multiplied
        // by 1.33.
        float tmpF = 160.0f / 2400.0f;
        float canvasScalerX = canvasScaler.localScale.x;
        float disRate = tmpF / canvasScalerX;

        wood1 = transform.Find("Image_Wood1").GetComponent<ImageWood>();
        wood1.GetComponent<RectTransform>().anchoredPosition *= disRate;
        wood1PS1 = wood1.transform.Find("Mu/Particle System").GetComponent<ParticleSystem>();

        wood2 = transform.Find("Image_Wood2").GetComponent<ImageWood2>();
        wood2.GetComponent<RectTransform>().anchoredPosition *= disRate;
        wood2PS1 = wood2.transform.Find("Mu/Particle System").GetComponent<ParticleSystem>();

        wood1.gameObject.SetActive(false);
        wood2.gameObject.SetActive(false);

        fire = transform.Find("Image_Fire").GetComponent<ImageFire1>();
        fire.GetComponent<RectTransform>().anchoredPosition *= disRate;
        firePS1 = fire.transform.Find("Huo/Particle System").GetComponent<ParticleSystem>();
        fire.gameObject.SetActive(false);

        water = transform.Find("Image_Water").GetComponent<ImageWater>();
        water.GetComponent<RectTransform>().anchoredPosition *= disRate;
        waterPS1 = water.transform.Find("Shui/Particle System").GetComponent<ParticleSystem>();
        water.gameObject.SetActive(false);

        towerPos = transform.Find("Image_TowerPos").GetComponent<ImageTowerPos>();
        towerPos.GetComponent<RectTransform>().anchoredPosition *= disRate;
        // Each slot is bound to the card it accepts: slot 1 to wood1, slot 2 to fire, slot 3 to
        // water. Slots stay disabled until their step turns them on.
        towerPos.Init(wood1);
        towerPos.enabled = false;

        towerPos2 = transform.Find("Image_TowerPos2").GetComponent<ImageTowerPos>();
        towerPos2.GetComponent<RectTransform>().anchoredPosition *= disRate;
        towerPos2.Init(fire);
        towerPos2.enabled = false;

        towerPos3 = transform.Find("Image_TowerPos3").GetComponent<ImageTowerPos>();
        towerPos3.GetComponent<RectTransform>().anchoredPosition *= disRate;
        towerPos3.Init(water);
        towerPos3.enabled = false;

        dragHandImg = transform.Find("ImageHand").GetComponent<RectTransform>();
        dragHandImg.gameObject.SetActive(false);

        warningImg = transform.Find("Image_Warning").GetComponent<Image>();
        warningImg.gameObject.SetActive(false);

        boxPanel = transform.Find("BoxPanel").GetComponent<GuideBox>();

        skillBtn = GameObject.Find("UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillBtn").GetComponent<Button>();
        // The skill button stays unclickable until GuideEnergyUp enables it.
        skillBtn.interactable = false;

        finishBtn = transform.Find("FinishImageBtn").GetComponent<Button>();
        finishImg = finishBtn.transform.Find("FinishImage").GetComponent<Image>();
        // The finish image starts at a tenth of its size and grows to full size in
        // ShowFinishPanel.
        finishImg.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        finishBtn.onClick.AddListener(OnClickFinish);
        finishBtn.gameObject.SetActive(false);

        towerBuyBtn.gameObject.SetActive(false);//默认不显示开启关卡不调用 Step1是调用
    }

    /// <summary>
    /// Moves every slot and card by half the panel's bottom offset. This is the same tmpOffect
    /// later handed to RectGuidance, so the mask and the images line up.
    /// </summary>
    private void Start()
    {
        tmpOffect = GetComponent<RectTransform>().offsetMin;
        tmpOffect = new Vector2(tmpOffect.x, tmpOffect.y * 0.5f);
        towerPos.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        towerPos2.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        towerPos3.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        wood1.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        wood2.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        fire.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        water.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
    }

    /// <summary>
    /// Stores cb for Step1Finish, plays the dialogue, then opens the wood box panel. The box panel
    /// finishing runs cb.
    /// </summary>
    public void Step1(string[] str, System.Action cb)
    {
        callBack = cb;
        SetGuideUI(true);
        StartShowWord(str, OpenBoxPanel);
    }

    public void OpenBoxPanel()
    {
        SetGuideUI(false);
        towerBuyBtn.gameObject.SetActive(true);
        boxPanel.ChangeType(GuideBoxType.Wood, Step1Finish);
    }

    void Step1Finish()
    {
        if (callBack != null)
        {
            callBack.Invoke();
        }
    }

    /// <summary>
    /// Starts the buy-button stage: the mask is turned off, the button is highlighted, and its
    /// first click shows the first wood card.
    /// </summary>
    public void Step2(string[] str)
    {
        strArray = str;
        tmpMask.enabled = false;
        AddButtonListener(towerBuyBtn, Step2_1);
        Image image = towerBuyBtn.GetComponent<Image>();
        InitRectGuidance(image, 159, 73.5f, Vector2.one);
        SetRimPos(towerBuyBtn);
        StartCoroutine(ShowRimTip(strArray[0]));
    }

    void Step2_1()
    {
        Wood1Appear();
    }

    /// <summary>
    /// The activeSelf check makes repeated clicks harmless. On the first call the old handler is
    /// removed before Step2_2 is added, so the next click reaches only Step2_2.
    /// </summary>
    void Wood1Appear()
    {
        if (!wood1.gameObject.activeSelf)
        {
            wood1.gameObject.SetActive(true);
            // The card appears with its Image_2 child hidden and the component disabled, so it
            // cannot be dragged until the second card appears.
            wood1.transform.Find("Image_2").gameObject.SetActive(false);
            wood1.enabled = false;
            wood1PS1.Play();
            RemoveButtonListener(towerBuyBtn);
            AddButtonListener(towerBuyBtn, Step2_2);
            StartCoroutine(ShowRimTip(strArray[1]));
        }
    }

    void Step2_2()
    {
        Wood2Appear();
    }

    /// <summary>
    /// Second click: the button's listener component is destroyed and the button hidden. Both wood
    /// cards are enabled and the hand loops from wood2 to wood1.
    /// </summary>
    void Wood2Appear()
    {
        if (!wood2.gameObject.activeSelf)
        {
            wood2.gameObject.SetActive(true);
            wood2PS1.Play();
            DestoryButtonListener(towerBuyBtn);
            towerBuyBtn.gameObject.SetActive(false);
            SetRimActive(false);
            CloseGuidance();
            tmpMask.enabled = true;
            offectBackground.SetActive(true);
            wood1.enabled = true;
            wood2.enabled = true;
            ShowDragPath(wood2.GetStartP, wood1.GetRect);
            // RimWood2 re-activates the rim and, through SetRimActive, the tip as well, so the tip
            // is hidden again on the next line.
            RimWood2();
            image_Tip_Rect.gameObject.SetActive(false);
        }
    }

    public void RimWood1()
    {
        SetRimPos(wood1.gameObject);
    }

    public void RimWood2()
    {
        SetRimPos(wood2.gameObject);
    }

    public void AddCard()
    {
        Step2_3();
    }

    /// <summary>
    /// Runs from AddCard. The panel highlights slot 1 and turns it on to accept wood1. The old hand
    /// loop is stopped and hidden first because ShowDragPath only starts when the hand is inactive.
    /// </summary>
    void Step2_3()
    {
        offectBackground.SetActive(false);
        SetRimActive(true);
        Image image = transform.Find("Image_TowerPos").GetComponent<Image>();
        towerPos.enabled = true;
        InitRectGuidance(image, 75, 80, tmpOffect);
        SetRimPos(image.gameObject);
        StopShowDragPath(true);
        ShowDragPath(wood1.GetStartP, image.rectTransform);
    }

    public void OnWoodAttackPos()
    {
        towerPos.enabled = false;
        SetRimActive(false);
        CloseGuidance();
        StopShowDragPath(true);
    }

    /// <summary>
    /// Turns off override sorting on the skill counter canvas if it exists. FinishGuide turns it
    /// back on, but only when this found it.
    /// </summary>
    public void CloseSkillImage()
    {
        GameObject skillCanvasTmp = GameObject.Find("UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillCount1");
        if (skillCanvasTmp != null)
        {
            skillCanvas = skillCanvasTmp.GetComponent<Canvas>();
            skillCanvas.overrideSorting = false;
        }
    }

    /// <summary>
    /// Dialogue only; cb runs after the last line, and Step3AfterTalk hides the dialogue box.
    /// </summary>
    public void Step3(string[] str, System.Action cb)
    {
        SetGuideUI(true);
        StartShowWord(str, cb);
    }

    public void Step3AfterTalk()
    {
        SetGuideUI(false);
    }

    public void Step3_3(System.Action cb)
    {
        SetGuideUI(false);
        towerBuyBtn.gameObject.SetActive(true);
        boxPanel.ChangeType(GuideBoxType.Fire, cb);
    }

    /// <summary>
    /// Same flow as Step2, but one click shows the fire card and goes straight to the slot 2 drag.
    /// </summary>
    public void Step4(string[] str)
    {
        strArray = str;
        tmpMask.enabled = false;
        AddButtonListener(towerBuyBtn, Step4_1);
        Image image = towerBuyBtn.GetComponent<Image>();
        InitRectGuidance(image, 159, 73.5f, Vector2.one);//TowerBuyBtn
        SetRimPos(towerBuyBtn);
        StartCoroutine(ShowRimTip(strArray[0]));
    }

    void Step4_1()
    {
        FireAppear();
    }

    void FireAppear()
    {
        if (!fire.gameObject.activeSelf)
        {
            fire.gameObject.SetActive(true);
            fire.enabled = true;
            firePS1.Play();
            firePS1.Play();
            RemoveButtonListener(towerBuyBtn);
            towerBuyBtn.gameObject.SetActive(false);
            Step4_2();
        }
    }

    /// <summary>
    /// Turns the mask back on and highlights slot 2 with a hand loop from the fire card's start
    /// point. Slot 2 is enabled so it accepts the fire card.
    /// </summary>
    void Step4_2()
    {
        tmpMask.enabled = true;
        offectBackground.SetActive(false);
        SetRimActive(true);
        Image image = transform.Find("Image_TowerPos2").GetComponent<Image>();
        towerPos2.enabled = true;
        InitRectGuidance(image, 75, 80, tmpOffect);
        SetRimPos(image.gameObject);
        ShowDragPath(fire.GetStartP, image.rectTransform);
        image_Tip_Rect.gameObject.SetActive(false);
    }

    public void OnFireAttackPos()
    {
        SetRimActive(false);
        CloseGuidance();
        StopShowDragPath(true);
    }

    public void Step5(string[] str)
    {
        SetGuideUI(true);
        StartShowWord(str, ChangeStep);
    }

    void ChangeStep()
    {
        Step5Drag(0);
    }

    /// <summary>
    /// Guides swapping two placed towers. Index 0 points from slot 2 to slot 1, index 1 moves the
    /// rim to slot 1, and index 2 clears the guide. Other indexes do nothing.
    /// </summary>
    public void Step5Drag(int currentIndex)
    {
        if (currentIndex == 0)
        {//禁止Image_TowerPos 的射线检测
            GameConfig.CanDragTower = true;
            // Turning off raycastTarget on both slot images stops them catching pointer events, so
            // drags reach the towers underneath.
            towerPos.GetComponent<Image>().raycastTarget = false;
            towerPos2.GetComponent<Image>().raycastTarget = false;
            tmpMask.enabled = false;
            SetRimActive(true);
            SetGuideUI(false);
            Image image = towerPos2.GetComponent<Image>();
            image.raycastTarget = false;
            InitRectGuidance(image, 75, 80, tmpOffect);
            // The vector overload adds (0, 30) to the tip position above the rim; index 1 uses (0,
            // 10).
            SetRimPos(towerPos2.gameObject, new Vector2(0, 30));
            StartCoroutine(ShowRimTip("交换"));
            // ShowDragPath ignores this while the hand is already visible, so it only starts if
            // earlier loops were closed.
            ShowDragPath(towerPos2.GetComponent<RectTransform>().anchoredPosition, towerPos.GetComponent<RectTransform>());
        }
        else if (currentIndex == 1)
        {
            Image image = towerPos.GetComponent<Image>();
            image.raycastTarget = false;
            InitRectGuidance(image, 75, 80, tmpOffect);
            SetRimPos(towerPos.gameObject, new Vector2(0, 10));
            StartCoroutine(ShowRimTip("交换"));
        }
        else if (currentIndex == 2)
        {
            tmpMask.enabled = true;
            SetRimActive(false);
            StopShowDragPath(true);
            CloseGuidance();
        }
    }

    public void Step5Talk(string[] str, System.Action ac)
    {
        SetGuideUI(true);
        StartShowWord(str, ac);
    }

    public void Step5_7(System.Action cb)
    {
        SetGuideUI(false);
        towerBuyBtn.gameObject.SetActive(true);
        boxPanel.ChangeType(GuideBoxType.Water, cb);
    }

    /// <summary>
    /// Same flow as Step4, ending at slot 3 with the water card.
    /// </summary>
    public void Step6(string[] str)
    {
        strArray = str;
        tmpMask.enabled = false;
        AddButtonListener(towerBuyBtn, Step6_1);
        Image image = towerBuyBtn.GetComponent<Image>();
        InitRectGuidance(image, 159, 73.5f, Vector2.one);//TowerBuyBtn
        SetRimPos(towerBuyBtn);
        StartCoroutine(ShowRimTip(strArray[0]));
    }

    void Step6_1()
    {
        WaterAppear();
    }

    void WaterAppear()
    {
        if (!water.gameObject.activeSelf)
        {
            water.gameObject.SetActive(true);
            water.enabled = true;
            waterPS1.Play();
            RemoveButtonListener(towerBuyBtn);
            towerBuyBtn.gameObject.SetActive(false);
            Step6_2();
        }
    }

    void Step6_2()
    {
        tmpMask.enabled = true;
        offectBackground.SetActive(false);
        SetRimActive(true);
        Image image = transform.Find("Image_TowerPos3").GetComponent<Image>();
        towerPos3.enabled = true;
        InitRectGuidance(image, 75, 80, tmpOffect);
        SetRimPos(image.gameObject);
        ShowDragPath(water.GetStartP, image.rectTransform);
        image_Tip_Rect.gameObject.SetActive(false);
    }

    public void OnWaterAttackPos()
    {
        SetRimActive(false);
        CloseGuidance();
        StopShowDragPath(true);
    }

    /// <summary>
    /// Fades the warning image in and out three times, one second per leg, then broadcasts
    /// GuideFinish.
    /// </summary>
    public void Step7()
    {
        warningImg.color = new Color(1, 1, 1, 0);
        warningImg.gameObject.SetActive(true);
        colorCount = 0;
        SetWarningColor();
    }

    /// <summary>
    /// Each call bumps colorCount and fades to colorCount % 2, giving alphas 1, 0, 1, 0, 1, 0. The
    /// OnComplete chain calls back until the count reaches 6, then hides the image.
    /// </summary>
    void SetWarningColor()
    {
        if (colorCount < 6)
        {
            colorCount++;
            warningImg.DOFade(colorCount % 2, 1).OnComplete(SetWarningColor);
        }
        else
        {
            EventCenter.Ins.BroadCast((int)EventType.GuideFinish);
            warningImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores ac as the skill button's handler, which is attached once the dialogue ends. BloodUI
    /// is hidden until SkillRelease shows it again.
    /// </summary>
    public void Step7Talk(string[] str, System.Action ac)
    {
        callBack = ac;
        GameObject.Find("UICamera/MainUI/BloodUI").SetActive(false);
        SetGuideUI(true);
        StartShowWord(str, GuideEnergyUp);
    }

    /// <summary>
    /// Broadcasts an energy value of 100, unlocks the skill button and points the rim and mask at
    /// it. callBack, as stored by Step7Talk, becomes its click handler.
    /// </summary>
    public void GuideEnergyUp()
    {
        EventCenter.Ins.BroadCast((int)EventType.GuideEnergyUp, 100);
        tmpMask.enabled = false;
        skillBtn.interactable = true;
        SetGuideUI(false);
        SetRimActive(true);
        AddButtonListener(skillBtn.gameObject, callBack);
        Image image = skillBtn.GetComponent<Image>();
        InitRectGuidance(image, 79, 79, Vector2.one);
        // SkillBtn gets the fixed skillBtnPos, and the vector shifts only the tip, by (-15, -241).
        SetRimPos(skillBtn.gameObject, new Vector2(-15, -241));
        StartCoroutine(ShowRimTip("释放技能"));
    }

    /// <summary>
    /// Clears the skill highlight and overwrites callBack with ac, which the finish button runs
    /// later. The dialogue waits two seconds through Invoke, which finds LaterShow by its method
    /// name.
    /// </summary>
    public void SkillRelease(string[] str, System.Action ac)
    {
        GameObject.Find("UICamera/MainUI").transform.Find("BloodUI").gameObject.SetActive(true);
        RemoveButtonListener(skillBtn.gameObject);
        SetRimActive(false);
        CloseGuidance();
        callBack = ac;
        laterStr = str;
        Invoke("LaterShow", 2);
    }

    void LaterShow()
    {
        SetGuideUI(true);
        StartShowWord(laterStr, ShowFinishPanel);
    }


    /// <summary>
    /// Grows the finish image from 0.1 to full scale over half a second. Clicking it runs callBack.
    /// </summary>
    void ShowFinishPanel()
    {
        SetGuideUI(false);
        finishBtn.gameObject.SetActive(true);
        finishImg.transform.DOScale(Vector3.one, 0.5f);
    }

    void OnClickFinish()
    {
        callBack?.Invoke();
    }

    /// <summary>
    /// Puts back the skill counter sorting cleared by CloseSkillImage and shows the buy button
    /// again.
    /// </summary>
    public void FinishGuide()
    {
        if (skillCanvas != null)
        {
            skillCanvas.overrideSorting = true;
        }
        towerBuyBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Changes the tips UI only when its state differs from the request.
    /// </summary>
    void SetGuideUI(bool active)
    {
        if (tipsUI.activeSelf != active)
        {
            tipsUI.SetActive(active);
        }
    }

    void StartShowWord(string[] str, System.Action cb)
    {
        charForeach.StartShowWord(str, cb);
    }

    void ShowWordImmediately()
    {
        charForeach.ShowWordImmediately();
    }

    //金手指的Panel
    void SetRimActive(bool isOn)
    {
        // The tip follows the rim only when the rim's state changes. If the tip is hidden
        // separately while the rim stays on, it stays hidden until the rim is toggled.
        if (image_Rim_Rect.gameObject.activeSelf != isOn)
        {
            image_Rim_Rect.gameObject.SetActive(isOn);
            image_Tip_Rect.gameObject.SetActive(isOn);
        }
    }

    /// <summary>
    /// Moves and sizes the rim over target. Targets named TowerBuyBtn or SkillBtn use the stored
    /// positions minus tmpOffect; any other target uses its own anchored position.
    /// </summary>
    void SetRimPos(GameObject target, bool changeTipPos = true)
    {
        SetRimActive(true);
        RectTransform targetRect = target.GetComponent<RectTransform>();
        if (target.gameObject.name == "TowerBuyBtn")
        {
            image_Rim_Rect.anchoredPosition = towerBuyBtnPos - tmpOffect;
        }
        else if (target.gameObject.name == "SkillBtn")
        {
            image_Rim_Rect.anchoredPosition = skillBtnPos - tmpOffect;
        }
        else
        {
            image_Rim_Rect.anchoredPosition = targetRect.anchoredPosition;
        }
        // Size is the target's size times its scale plus rimOffset. For example, 159x73.5 at scale
        // 1 gives 189x103.5, which stays under the 200 width limit, so the small particles show.
        image_Rim_Rect.sizeDelta = targetRect.sizeDelta * targetRect.localScale + rimOffset;

        if (image_Rim_Rect.sizeDelta.x > 200f)
        {
            particle_1.SetActive(false);
            particle_2.SetActive(true);
        }
        else
        {
            particle_1.SetActive(true);
            particle_2.SetActive(false);
        }

        if (changeTipPos)
        {
            // Puts the tip 37 units above the rim's top edge. A rim 103.5 high at y = 0 puts the
            // tip at y = 37 + 51.75 = 88.75.
            image_Tip_Rect.anchoredPosition = new Vector2(image_Rim_Rect.anchoredPosition.x, image_Rim_Rect.anchoredPosition.y + 37f + (image_Rim_Rect.sizeDelta.y / 2f));
        }
    }

    /// <summary>
    /// Same placement as the other overload, but the tip is always moved, then shifted by offect.
    /// </summary>
    void SetRimPos(GameObject target, Vector2 offect)
    {
        SetRimActive(true);
        RectTransform targetRect = target.GetComponent<RectTransform>();
        if (target.gameObject.name == "TowerBuyBtn")
        {
            image_Rim_Rect.anchoredPosition = towerBuyBtnPos - tmpOffect;
        }
        else if (target.gameObject.name == "SkillBtn")
        {
            image_Rim_Rect.anchoredPosition = skillBtnPos - tmpOffect;
        }
        else
        {
            image_Rim_Rect.anchoredPosition = targetRect.anchoredPosition;
        }
        image_Rim_Rect.sizeDelta = targetRect.sizeDelta * targetRect.localScale + rimOffset;

        if (image_Rim_Rect.sizeDelta.x > 200f)
        {
            particle_1.SetActive(false);
            particle_2.SetActive(true);
        }
        else
        {
            particle_1.SetActive(true);
            particle_2.SetActive(false);
        }

        image_Tip_Rect.anchoredPosition = new Vector2(image_Rim_Rect.anchoredPosition.x, image_Rim_Rect.anchoredPosition.y + 37f + (image_Rim_Rect.sizeDelta.y / 2f));
        image_Tip_Rect.anchoredPosition += offect;
    }

    /// <summary>
    /// Sets the text now but reads its rect one frame later: yielding a plain value waits a frame
    /// in a Unity coroutine, so the width reflects any resize made in that frame.
    /// </summary>
    IEnumerator ShowRimTip(string str)
    {
        text_Tip.text = str;
        yield return 10;
        SetTipRect(str);
    }

    void SetTipRect(string str)
    {
        RectTransform textRect = text_Tip.GetComponent<RectTransform>();
        // The tip gets the text width plus 64 and keeps its own height.
        image_Tip_Rect.sizeDelta = new Vector2(textRect.sizeDelta.x + 64, image_Tip_Rect.sizeDelta.y);
    }

    /// <summary>
    /// Shows the mask if hidden, then cuts a hole of x by y around target. Named buttons use the
    /// stored positions; other targets use the offset, which the steps pass as tmpOffect.
    /// </summary>
    void InitRectGuidance(Image target, float x, float y, Vector2 offect)
    {
        if (!guidance.gameObject.activeSelf)
        {
            guidance.gameObject.SetActive(true);
        }
        if (target.gameObject.name == "TowerBuyBtn")
        {
            guidance.InitForCamera(target, towerBuyBtnPos, x, y);
        }
        else if (target.gameObject.name == "SkillBtn")
        {
            guidance.InitForCamera(target, skillBtnPos, x, y);
        }
        else
        {
            guidance.InitForCamera(target, x, y, offect);
        }
    }

    public void CloseGuidance()
    {
        guidance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds a wrapper delegate rather than ac itself, so removal relies on RemoveListener clearing
    /// the object's handlers. Adding twice without removing would call ac twice per click.
    /// </summary>
    void AddButtonListener(GameObject go, System.Action ac)
    {
        EventTriggerListener.GetListener(go).onClick += delegate (GameObject go1)
        {
            ac();
        };
    }

    void RemoveButtonListener(GameObject go)
    {
        EventTriggerListener.GetListener(go).RemoveListener(go);
    }

    /// <summary>
    /// Destroys the whole EventTriggerListener component instead of removing one handler.
    /// </summary>
    void DestoryButtonListener(GameObject go)
    {
        EventTriggerListener triggerListener = EventTriggerListener.GetListener(go);
        if (triggerListener != null)
        {
            Destroy(triggerListener);
        }
    }

    /// <summary>
    /// Starts only when the hand is hidden, so a running loop is never restarted. The start is an
    /// anchored position, but the end is read as endP's world position once and reused in every
    /// loop. The loop is endless, one second long, with cubic ease-in.
    /// </summary>
    void ShowDragPath(Vector2 startP, RectTransform endP)
    {
        if (!dragHandImg.gameObject.activeSelf)
        {
            dragHandImg.gameObject.SetActive(true);
            dragHandImg.anchoredPosition = startP;
            dragHandImg.DOMove(endP.position, 1).SetEase(Ease.InCubic).SetLoops(-1);
        }
    }

    /// <summary>
    /// Killing the tween stops the loop in place; passing true also hides the hand so the next
    /// ShowDragPath can start.
    /// </summary>
    public void StopShowDragPath(bool isClose)
    {
        dragHandImg.DOKill();
        if (isClose)
        {
            dragHandImg.gameObject.SetActive(false);
        }
    }
}
