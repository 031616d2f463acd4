/*
 * Runs a step-by-step tutorial overlay on top of the game UI. Awake finds the child markers,
 * particle systems and two buttons from the bottom canvas, creates a cutout mask from a prefab and
 * hides most pieces; Start then shifts the markers by half of the panel's bottom offset. Callers
 * invoke the public StepN methods with a sub-index that picks which branch runs. Each branch
 * combines three helpers: InitRectGuidance places the mask over a target image, SetRimPos moves
 * the highlight frame and tip bubble to it, and ShowDragPath loops a hand sprite along a drag
 * route. Click callbacks go through EventTriggerListener, and the closing warning flash broadcasts
 * GuideFinish through EventCenter.
 */
using DG.Tweening;
using TeldeVio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static EventTriggerListener;

public class GuidePanel : MonoBehaviour
{

    /// <summary>
    /// The Tips child is moved to last sibling in Awake so it draws above the other children;
    /// SetGuideUI shows and hides it together with backgroundImg.
    /// </summary>
    private GameObject tipsUI;

    private CharForeach charForeach;

    private GuideCtrl m_Ctrl;

    /// <summary>
    /// Instance of the RectGuidance_Panel prefab, placed at sibling index 1; InitRectGuidance shows
    /// it and CloseMask hides it.
    /// </summary>
    private RectGuidance maskObj;

    /// <summary>
    /// Added to the target's scaled size in SetRimPos, so a 159 x 73.5 target at scale 1 gets a 189
    /// x 103.5 frame.
    /// </summary>
    private Vector2 rimOffset = new Vector2(30, 30);

    private RectTransform image_Rim_Rect;

    /// <summary>
    /// SetRimPos keeps exactly one of these two active, chosen by the frame width.
    /// </summary>
    private GameObject particle_1;
    private GameObject particle_2;

    private RectTransform image_Tip_Rect;
    private Text text_Tip;

    /// <summary>
    /// Image on this object itself; it is enabled, together with offectBackground, only by Step3
    /// index 0, and Step4 index 0 turns both off again.
    /// </summary>
    private Image tmpMask;
    private GameObject offectBackground;

    /// <summary>
    /// fire1, fire2 and wood1 each own two particle systems that are played when the piece is
    /// revealed; their positions are rescaled in Awake and shifted in Start.
    /// </summary>
    private ImageFire1 fire1;
    private ParticleSystem fire1PS1;
    private ParticleSystem fire1PS2;

    private ImageFire2 fire2;
    private ParticleSystem fire2PS1;
    private ParticleSystem fire2PS2;

    private ImageWater wood1;
    private ParticleSystem woodPS1;
    private ParticleSystem woodPS2;

    /// <summary>
    /// The components on both placement slots start disabled; Step4 enables towerPos and Step9_1
    /// enables towerPos2.
    /// </summary>
    private ImageTowerPos towerPos;
    private ImageTowerPos towerPos2;

    private GameObject towerBuyBtn;
    /// <summary>
    /// Anchored position of the buy button with half the bottom panel's height taken off y.
    /// SetRimPos and InitRectGuidance use it in place of the button's own position, since the
    /// button is found under BottomCanvas rather than among this panel's children.
    /// </summary>
    private Vector2 towerBuyBtnPos;

    /// <summary>
    /// Image of the full-panel Button child, whose clicks reach GuideCtrl.OnFinishOneStep; its
    /// raycastTarget decides whether that button catches clicks at all.
    /// </summary>
    private Image backgroundImg;

    private RectTransform dragHandImg;

    /// <summary>
    /// Stays non-interactable from Awake until Step13.
    /// </summary>
    private Button skillBtn;
    /// <summary>
    /// 技能按钮坐标
    /// </summary>
    private Vector2 skillBtnPos = new Vector2(459f, 44.6f);

    private Image warningImg;

    private GuideBox boxPanel;

    /// <summary>
    /// 关闭遮罩和引导针
    /// </summary>
    public void CleanMask()
    {
        CloseMask();
        SetRimActive(false);
    }

    void Awake()
    {

        tmpMask = transform.GetComponent<Image>();
        tmpMask.enabled = false;

        offectBackground = transform.Find("OffectImage").gameObject;
        offectBackground.SetActive(false);



        backgroundImg = transform.Find("Button").GetComponent<Image>();

        // GameObject.Find looks up this absolute path in the scene, so the bottom canvas and its
        // buttons must exist and be active when this Awake runs.
        skillBtn = GameObject.Find("UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillBtn").GetComponent<Button>();
        skillBtn.interactable = false;

        towerBuyBtn = GameObject.Find("UICamera/BottomCanvas/Panel/TowerBuyBtn");
        var tmp = towerBuyBtn.GetComponent<RectTransform>();
        var bottomPanel = this.transform.parent.parent.GetComponent<RectTransform>();
        // bottomPanel is this panel's grandparent; for example, anchored y 50 with a panel height
        // of 200 gives posY = 50 - 100 = -50.
        float posY = tmp.anchoredPosition.y - bottomPanel.sizeDelta.y * 0.5f;
        towerBuyBtnPos = new Vector2(tmp.anchoredPosition.x, posY);


        tipsUI = transform.Find("Tips").gameObject;
        tipsUI.transform.SetAsLastSibling();
        charForeach = tipsUI.GetComponent<CharForeach>();
        m_Ctrl = transform.GetComponent<GuideCtrl>();
        // GuideCtrl must be on this same object, or this lookup fails before the listener is
        // added.
        transform.Find("Button").GetComponent<Button>().onClick.AddListener(m_Ctrl.OnFinishOneStep);



        var go = GameObject.Instantiate(Resources.Load<GameObject>("GuideFile/RectGuidance_Panel"), transform);
        if (go != null)
        {
            // Index 1 puts the mask just above the first child; tipsUI was already moved last, so
            // it stays above the mask.
            go.transform.SetSiblingIndex(1);
            maskObj = go.GetComponent<RectGuidance>();
            maskObj.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("遮罩生成失败了");
        }



        image_Rim_Rect = transform.Find("Image_Rim").GetComponent<RectTransform>();
        particle_1 = image_Rim_Rect.transform.Find("Particle System Small").gameObject;
        particle_2 = image_Rim_Rect.transform.Find("Particle System Big").gameObject;

        float dist = 0.06666667f;
        // Both axes of each marker are multiplied by this factor. For example, a localScale.x of
        // 0.05 gives about 1.333, so a marker at (300, 150) moves to (400, 200).
        float heroPanelXChanged = dist / bottomPanel.localScale.x;

        image_Tip_Rect = transform.Find("Image_Tip").GetComponent<RectTransform>();
        text_Tip = image_Tip_Rect.transform.Find("Text").GetComponent<Text>();
        // This must come after image_Tip_Rect is found, because SetRimActive toggles the frame and
        // the tip together.
        SetRimActive(false);

        fire1 = transform.Find("Image_Fire1").GetComponent<ImageFire1>();
        fire1.GetComponent<RectTransform>().anchoredPosition *= heroPanelXChanged;
        fire1PS1 = fire1.transform.Find("Huo/Particle System").GetComponent<ParticleSystem>();
        fire1PS2 = fire1.transform.Find("Huo_02/Particle System").GetComponent<ParticleSystem>();

        fire2 = transform.Find("Image_Fire2").GetComponent<ImageFire2>();
        fire2.GetComponent<RectTransform>().anchoredPosition *= heroPanelXChanged;
        fire2PS1 = fire2.transform.Find("Huo/Particle System").GetComponent<ParticleSystem>();
        fire2PS2 = fire2.transform.Find("Huo_02/Particle System").GetComponent<ParticleSystem>();


        fire1.gameObject.SetActive(false);
        fire2.gameObject.SetActive(false);


        towerPos = transform.Find("Image_TowerPos").GetComponent<ImageTowerPos>();
        towerPos.GetComponent<RectTransform>().anchoredPosition *= heroPanelXChanged;
        // Only the ImageTowerPos component is disabled; the slot's GameObject stays active.
        towerPos.enabled = false;
        towerPos2 = transform.Find("Image_TowerPos2").GetComponent<ImageTowerPos>();
        towerPos2.GetComponent<RectTransform>().anchoredPosition *= heroPanelXChanged;
        towerPos2.enabled = false;

        wood1 = transform.Find("Image_Wood").GetComponent<ImageWater>();
        wood1.GetComponent<RectTransform>().anchoredPosition *= heroPanelXChanged;
        woodPS1 = wood1.transform.Find("Mu/Particle System").GetComponent<ParticleSystem>();
        woodPS2 = wood1.transform.Find("Mu_02/Particle System").GetComponent<ParticleSystem>();

        wood1.gameObject.SetActive(false);

        dragHandImg = transform.Find("ImageHand").GetComponent<RectTransform>();
        dragHandImg.gameObject.SetActive(false);

        warningImg = transform.Find("Image_Warning").GetComponent<Image>();
        warningImg.gameObject.SetActive(false);

        boxPanel = transform.Find("BoxPanel").GetComponent<GuideBox>();
    }

    /// <summary>
    /// Half of the panel's offsetMin, set in Start. For example, offsetMin (0, 120) gives (0, 60),
    /// so a rescaled marker at (400, 200) ends at (400, 140).
    /// </summary>
    private Vector2 tmpOffect;
    void Start()
    {
        // Start runs after every Awake, so the subtraction below applies to positions that have
        // already been rescaled.
        tmpOffect = this.GetComponent<RectTransform>().offsetMin;
        tmpOffect = new Vector2(tmpOffect.x, tmpOffect.y * 0.5f);

        fire1.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        fire2.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        towerPos.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        towerPos2.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
        wood1.GetComponent<RectTransform>().anchoredPosition -= tmpOffect;
    }

    /// <summary>
    /// 引导1的前期，不能点住引导框外面内容
    /// </summary>
    public void Step1(string str, int currentIndex, Action ac)
    {
        // Index 0 turns on the frame, the mask and the buy-button callback. Index 1 passes the
        // listener through RemoveButtonListener and then attaches the new ac. Any other index only
        // updates the tip.
        if (currentIndex == 0)
        {
            backgroundImg.raycastTarget = false;
            SetRimActive(true);
            //遮罩的按钮使用资源就是按钮的资源
            AddButtonListener(towerBuyBtn, ac);
            var btnImg = towerBuyBtn.GetComponent<Image>();
            InitRectGuidance(btnImg, 159, 73.5f, Vector2.one);
            SetRimPos(towerBuyBtn);
        }
        else if (currentIndex == 1)
        {
            RemoveButtonListener(towerBuyBtn);
            AddButtonListener(towerBuyBtn, ac);
        }
        text_Tip.text = str;
        // The text is set at once, and the bubble width is adjusted a frame later by ShowRimTip.
        StartCoroutine(ShowRimTip(str));
    }

    /// <summary>
    /// 弹出引导箭头等
    /// </summary>
    public void Step1_1()
    {
        // The guard means repeated calls neither restart the particles nor re-enable the
        // component.
        if (!fire1.gameObject.activeSelf)
        {
            fire1.gameObject.SetActive(true);
            fire1.transform.Find("Image_2").gameObject.SetActive(false);
            fire1.enabled = false;
            fire1PS1.Play();
            fire1PS2.Play();
        }
    }

    /// <summary>
    /// 完成引导1
    /// </summary>
    public void Step1_2()
    {
        fire2.gameObject.SetActive(true);
        fire2PS1.Play();
        fire2PS2.Play();
        fire2.enabled = false;

        // This destroys the whole EventTriggerListener component on the buy button, not just the
        // callback.
        DestoryButtonListener(towerBuyBtn);
        SetRimActive(false);
        CloseMask();
    }

    /// <summary>
    /// 引导2的时候可以继续点掉菜单之外的内容
    /// </summary>
    public void Step2(int currentIndex)
    {
        // currentIndex is ignored; every call re-enables clicks on the background button.
        backgroundImg.raycastTarget = true;
    }

    /// <summary>
    /// 全蓝拖动
    /// </summary>
    public void Step3(int currentIndex, string str)
    {
        if (currentIndex == 0)
        {
            tmpMask.enabled = true;
            offectBackground.SetActive(true);
            SetGuideUI(false);
            SetRimPos(fire2.gameObject);

            fire1.enabled = true;
            fire2.enabled = true;
            // SetRimPos above calls SetRimActive(true), which can show the tip bubble, so hiding
            // the bubble has to come after it.
            image_Tip_Rect.gameObject.SetActive(false);
            StartCoroutine(ShowRimTip(str));
        }
    }

    /// <summary>
    /// 引导针移到第一个角色
    /// </summary>
    public void Step3_2(string str)
    {
        // Only the frame moves; the mask and the tip text stay as they are.
        SetRimPos(fire1.gameObject);
    }

    /// <summary>
    /// 播放放置引导特效
    /// </summary>
    public void Step4(int currentIndex, string str)
    {
        if (currentIndex == 0)
        {
            tmpMask.enabled = false;
            offectBackground.SetActive(false);
            SetRimActive(true);
            // This is the same object as towerPos, looked up again by name.
            RectTransform heroTrans = this.transform.Find("Image_TowerPos").GetComponent<RectTransform>();
            var img = heroTrans.GetComponent<Image>();
            towerPos.enabled = true;
            InitRectGuidance(img, 75, 80, tmpOffect);
            SetRimPos(heroTrans.gameObject);
            // The hand loops from fire1's start point to the first placement slot.
            ShowDragPath(fire1.GetStartP, img.rectTransform);

            StartCoroutine(ShowRimTip(str));
        }
    }

    /// <summary>
    /// 关闭引导箭头
    /// </summary>
    public void Step5(int currentIndex, string str)
    {
        // Only the index -1 branch does anything.
        if (currentIndex == -1)
        {
            CloseMask();
            SetRimActive(false);
        }
    }

    /// <summary>
    /// 引导第二个放置位置
    /// </summary>
    public void Step7(int currentIndex, string str)
    {
        if (currentIndex == 0)
        {
            SetRimActive(true);
            var go = transform.Find("Image_TowerPos2").gameObject;
            var img = go.GetComponent<Image>();
            // Step9 index 1 turns raycasts on this slot back on.
            img.raycastTarget = false;
            InitRectGuidance(img, 75f, 80f, tmpOffect);
            SetRimPos(go);

            StartCoroutine(ShowRimTip(str));
        }
    }

    /// <summary>
    /// 完成引导
    /// </summary>
    public void Step8()
    {
        SetGuideUI(true);
        SetRimActive(false);
        CloseMask();
    }

    /// <summary>
    /// 引导弹出售卖角色按钮
    /// </summary>
    public void Step9(string str, int currentIndex, Action ac)
    {
        if (currentIndex == 0)
        {
            SetRimActive(true);
            // SetRimActive(true) just above can show the bubble; SetRimPos below does not show it
            // again, because the frame is already active, so the bubble stays hidden.
            image_Tip_Rect.gameObject.SetActive(false);
            //遮罩的按钮使用资源就是按钮的资源
            AddButtonListener(towerBuyBtn, ac);
            var btnImg = towerBuyBtn.GetComponent<Image>();
            InitRectGuidance(btnImg, 159, 73.5f, Vector2.one);
            SetRimPos(towerBuyBtn);
        }
        else if (currentIndex == 1)
        {
            var go = transform.Find("Image_TowerPos2").gameObject;
            var img = go.GetComponent<Image>();
            img.raycastTarget = true;
            InitRectGuidance(img, 75f, 80f, tmpOffect);
            SetRimPos(go);

            // ShowDragPath returns at once if the hand is still visible from an earlier route.
            ShowDragPath(wood1.GetStartP, img.rectTransform);
        }
    }

    public void Step9_1()
    {
        wood1.gameObject.SetActive(true);
        woodPS1.Play();
        woodPS2.Play();

        towerPos2.enabled = true;

        DestoryButtonListener(towerBuyBtn);
        // The buy button stays hidden until FinishGuide reactivates it.
        towerBuyBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 拖动交换的过程
    /// </summary>
    /// <param name="currentIndex"></param>
    public void Step11Drag(int currentIndex)
    {
        if (currentIndex == 0)
        {
            // This global flag lets towers be dragged during the swap step.
            GameConfig.CanDragTower = true;
            towerPos.GetComponent<Image>().raycastTarget = false;
            towerPos2.GetComponent<Image>().raycastTarget = false;
            backgroundImg.raycastTarget = false;
            SetRimActive(true);
            SetGuideUI(false);
            var img = towerPos2.GetComponent<Image>();
            img.raycastTarget = false;
            InitRectGuidance(img, 75f, 80f, tmpOffect);
            // The extra offset raises the tip bubble 30 units above its default spot over the
            // frame.
            SetRimPos(towerPos2.gameObject, new Vector2(0, 30));
            StartCoroutine(ShowRimTip("交换"));
            // The route starts at the second slot's anchored position and heads to the first
            // slot's world position.
            ShowDragPath(towerPos2.GetComponent<RectTransform>().anchoredPosition, towerPos.GetComponent<RectTransform>());
        }
        else if (currentIndex == 1)
        {
            var img = towerPos.GetComponent<Image>();
            img.raycastTarget = false;
            //遮罩的按钮使用资源就是按钮的资源
            InitRectGuidance(img, 75f, 80f, tmpOffect);
            SetRimPos(towerPos.gameObject, new Vector2(0, 10));

            StartCoroutine(ShowRimTip("交换"));
        }
        else if (currentIndex == 2)
        {
            // Index 2 ends the swap step, hiding the frame, the hand and the mask.
            SetRimActive(false);
            StopShowDragPath(true);
            CloseMask();
        }
    }

    /// <summary>
    /// 警告
    /// </summary>
    public void Step11_End()
    {
        // Starting at alpha 0 makes the first fade in SetWarningColor go toward visible.
        warningImg.color = new Color(1, 1, 1, 0);
        warningImg.gameObject.SetActive(true);
        // Resetting the counter lets a later call replay the full four-fade sequence.
        colorCount = 0;
        SetWarningColor();
    }


    private int colorCount;
    /// <summary>
    /// Each call chains the next one from the tween's OnComplete. colorCount goes 1,2,3,4, so the
    /// alpha targets are 1,0,1,0 at one second each. The image ends transparent after 4 s, then
    /// GuideFinish is broadcast once.
    /// </summary>
    private void SetWarningColor()
    {
        if (colorCount < 4)
        {
            colorCount++;
            warningImg.DOFade(colorCount % 2, 1).OnComplete(SetWarningColor);
            TeldeVio.CommonDebugHelper.Debug($"执行了{colorCount}次");
        }
        else
        {
            EventCenter.Ins.BroadCast((int)EventType.GuideFinish);
            warningImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 完成引导
    /// </summary>
    public void Step12()
    {
        SetGuideUI(true);
        backgroundImg.raycastTarget = true;
    }

    public void Step13(string str, Action ac)
    {
        skillBtn.interactable = true;
        // 100 is passed as the broadcast's argument.
        EventCenter.Ins.BroadCast((int)EventType.GuideEnergyUp, 100);
        SetGuideUI(false);
        backgroundImg.raycastTarget = false;
        SetRimActive(true);

        AddButtonListener(skillBtn.gameObject, ac);
        var img = skillBtn.GetComponent<Image>();
        InitRectGuidance(img, 79f, 79, Vector2.one);
        // The tip bubble is moved by (-15, -241) from its default spot above the frame.
        SetRimPos(skillBtn.gameObject, new Vector2(-15f, -241f));
        text_Tip.text = str;
        StartCoroutine(ShowRimTip(str));
    }

    /// <summary>
    /// 完成引导
    /// </summary>
    public void Step14()
    {
        SetGuideUI(true);
        backgroundImg.raycastTarget = true;
        RemoveButtonListener(skillBtn.gameObject);
    }

    public void FinishGuide()
    {
        towerBuyBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置引导面板是否显示
    /// </summary>
    /// <param name="active"></param>
    public void SetGuideUI(bool active)
    {
        // Each part is changed only when its state differs from the requested one.
        if (backgroundImg.enabled != active)
        {
            backgroundImg.enabled = active;
        }
        if (tipsUI.activeSelf != active)
        {
            tipsUI.SetActive(active);
        }
    }

    #region Tip数字效果

    /// <summary>
    /// 开始文字打印
    /// </summary>
    /// <param name="str"></param>
    /// <param name="cb"></param>
    public void StartShowWord(string str, Action cb)
    {
        charForeach.StartShowWord(str, cb);
    }

    /// <summary>
    /// 立即显示文字
    /// </summary>
    public void ShowWordImmediately()
    {
        charForeach.ShowWordImmediately();
    }

    #endregion

    #region 引导针

    /// <summary>
    /// 设置引导针是否激活
    /// </summary>
    /// <param name="isOn"></param>
    public void SetRimActive(bool isOn)
    {
        // The tip bubble follows the frame only when the frame's state changes. If the bubble was
        // hidden while the frame stayed active, SetRimActive(true) does not show it again.
        if (image_Rim_Rect.gameObject.activeSelf != isOn)
        {
            image_Rim_Rect.gameObject.SetActive(isOn);
            image_Tip_Rect.gameObject.SetActive(isOn);
        }
    }

    /// <summary>
    /// 设定引导针坐标(12边界)
    /// </summary>
    private void SetRimPos(GameObject target, bool changeTipPos = true)
    {
        SetRimActive(true);
        var tmp = target.GetComponent<RectTransform>();
        // Targets are recognised by name. Objects named TowerBuyBtn or SkillBtn use the stored
        // positions minus tmpOffect, and every other target uses its own anchoredPosition, so
        // renaming those objects changes the branch taken.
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
            image_Rim_Rect.anchoredPosition = tmp.anchoredPosition;
        }
        // The size is sizeDelta times localScale, per axis, plus rimOffset; a frame wider than 200
        // uses the big particles. For example, the 159-wide buy button gives 189, so the small
        // particles are used.
        image_Rim_Rect.sizeDelta = tmp.sizeDelta * tmp.localScale + rimOffset;
        if (image_Rim_Rect.sizeDelta.x > 200)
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
            // The bubble is centred 37 units plus half the frame height above the frame's centre;
            // for example, a frame at y 0 with height 103.5 puts it at 88.75.
            image_Tip_Rect.anchoredPosition = new Vector2(image_Rim_Rect.anchoredPosition.x, image_Rim_Rect.anchoredPosition.y + 37 + image_Rim_Rect.sizeDelta.y / 2);
        }
    }

    /// <summary>
    /// Same placement as the overload above, except the tip is always repositioned and then moved
    /// by offect.
    /// </summary>
    private void SetRimPos(GameObject target, Vector2 offect)
    {
        SetRimActive(true);
        var tmp = target.GetComponent<RectTransform>();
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
            image_Rim_Rect.anchoredPosition = tmp.anchoredPosition;
        }
        image_Rim_Rect.sizeDelta = tmp.sizeDelta * tmp.localScale + rimOffset;
        if (image_Rim_Rect.sizeDelta.x > 200)
        {
            particle_1.SetActive(false);
            particle_2.SetActive(true);
        }
        else
        {
            particle_1.SetActive(true);
            particle_2.SetActive(false);
        }
        image_Tip_Rect.anchoredPosition = new Vector2(image_Rim_Rect.anchoredPosition.x, image_Rim_Rect.anchoredPosition.y + 37 + image_Rim_Rect.sizeDelta.y / 2);
        image_Tip_Rect.anchoredPosition += offect;
    }

    private IEnumerator ShowRimTip(string str)
    {
        text_Tip.text = str;
        // Yielding a plain value makes the coroutine wait one frame, so SetTipRect reads the Text
        // width a frame after the text changed.
        yield return 10;

        SetTipRect(str);
    }

    /// <summary>
    /// 适配Tip面板 ,以前做的是用excel另起一行会放大，现在直接动态设置
    /// </summary>
    /// <param name="str"></param>
    private void SetTipRect(string str)
    {
        var tmp = text_Tip.GetComponent<RectTransform>();
        // Only the width changes: the text width plus 64, so text 200 wide gives a 264-wide
        // bubble.
        image_Tip_Rect.sizeDelta = new Vector2(tmp.sizeDelta.x + 64, image_Tip_Rect.sizeDelta.y);
    }

    #endregion

    #region 遮罩

    /// <summary>
    /// 设置遮罩( 宽高、按钮)
    /// </summary>
    private void InitRectGuidance(Image target, float x, float y, Vector2 offect)
    {
        if (!maskObj.gameObject.activeSelf)
        {
            maskObj.gameObject.SetActive(true);
        }
        // The name checks mirror SetRimPos. For the two buttons the stored positions are passed
        // and offect is not used.
        if (target.gameObject.name == "TowerBuyBtn")
        {
            maskObj.InitForCamera(target, towerBuyBtnPos, x, y);
        }
        else if (target.gameObject.name == "SkillBtn")
        {
            maskObj.InitForCamera(target, skillBtnPos, x, y);
        }
        else
        {
            maskObj.InitForCamera(target, x, y, offect);
        }
    }

    /// <summary>
    /// 关闭遮罩
    /// </summary>
    public void CloseMask()
    {
        maskObj.gameObject.SetActive(false);
    }


    #endregion

    #region 按钮点击事件

    private void AddButtonListener(GameObject go, Action ac)
    {
        // The wrapper drops the clicked GameObject and calls ac, so ac must not be null when the
        // click arrives.
        GetListener(go).onClick += delegate (GameObject go1) { ac(); };
    }

    private void RemoveButtonListener(GameObject go)
    {
        GetListener(go).RemoveListener(go);
    }

    private void DestoryButtonListener(GameObject go)
    {
        var listener = GetListener(go);
        // A missing listener is skipped rather than destroyed.
        if (listener != null)
        {
            Destroy(listener);
        }
    }

    #endregion

    #region 拖拽指引

    /// <summary>
    /// 引导角色拖动到目标位置
    /// </summary>
    /// <param name="startP"></param>
    /// <param name="endP"></param>
    private void ShowDragPath(Vector2 startP, RectTransform endP)
    {
        // If the hand is already visible the call returns without restarting, so a new route takes
        // effect only after StopShowDragPath(true) has hidden it.
        if (!dragHandImg.gameObject.activeSelf)
        {
            dragHandImg.gameObject.SetActive(true);
            dragHandImg.anchoredPosition = startP;
            // The start is set in anchored coordinates while the tween moves toward endP's world
            // position; SetLoops(-1) repeats the one-second InCubic move without end.
            dragHandImg.DOMove(endP.position, 1).SetEase(Ease.InCubic).SetLoops(-1);
        }
    }

    /// <summary>
    /// 暂停引导角色动画
    /// </summary>
    /// <param name="isClose"></param>
    public void StopShowDragPath(bool isClose)
    {
        // The tween is killed without jumping to its end value, so the hand stays where it was
        // unless isClose also hides it.
        dragHandImg.DOKill(false);
        if (isClose)
            dragHandImg.gameObject.SetActive(false);
    }

    #endregion

    #region 弹出引导按钮相关

    /// <summary>
    /// 弹板结束重新开启引导框
    /// </summary>
    public void OpenDialogBox()
    {
    }


    #endregion
}
