/*
 * Shows a reward box for one element type. ChangeType plays that type's particle effect and, 1.2
 * seconds later, enables the background button and reveals the matching character panel with a
 * short description. A click then hides the effects and animates that panel shrinking toward
 * BtnImage. When the move completes, Close hides everything and runs the callback passed to
 * ChangeType. tmpPS and tmpObj carry the chosen effect and panel from ChangeType through the click
 * to Close.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Core.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class GuideBox : MonoBehaviour
{
    private Button bgBtn;
    private GuideBoxType myType;

    private GameObject srImage;
    private GameObject infoImage;

    private GameObject firePS;
    private GameObject woodPS;
    private GameObject waterPS;

    private GameObject firePanel;
    private GameObject woodPanel;
    private GameObject waterPanel;

    private GameObject tmpPS;
    private GameObject tmpObj;//当前的人物

    private Text infoTxt;//文字信息

    private System.Action callBack;

    private GameObject images;

    /// <summary>
    /// Target scale for the closing animation, reached together with the move to BtnImage.
    /// </summary>
    private Vector3 endScale = new Vector3(0.2f, 0.2f, 0.2f);//缩小为0.2倍
    private Transform btnImageTS;

    private void Awake()
    {
        bgBtn = transform.Find("BackGround").GetComponent<Button>();
        bgBtn.onClick.AddListener(OnClickBtn);

        images = transform.Find("Images").gameObject;
        srImage = transform.Find("SRImage").gameObject;

        firePS = transform.Find("Effect_UI_ChouKa_Huo").gameObject;
        woodPS = transform.Find("Effect_UI_ChouKa_Mu").gameObject;
        waterPS = transform.Find("Effect_UI_ChouKa_Shui").gameObject;

        firePanel = transform.Find("Fire").gameObject;
        woodPanel = transform.Find("Wood").gameObject;
        waterPanel = transform.Find("Water").gameObject;

        infoImage = transform.Find("InfoTxt").gameObject;
        infoTxt = transform.Find("InfoTxt/Text").GetComponent<Text>();

        myType = GuideBoxType.None;

        btnImageTS = transform.Find("BtnImage");
        // Runs after all the Find lookups, so the box starts hidden until ChangeType activates it.
        gameObject.SetActive(false);
    }

    //回调由内部来控制
    public void ChangeType(GuideBoxType type, System.Action ac)
    {
        //只要改变，就重新播放情况
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // The callback is replaced on every call, even when the type is unchanged.
        callBack = ac;
        srImage.SetActive(false);
        infoImage.SetActive(false);
        // myType is never reset, so a later call with the current type reactivates the box without
        // replaying the effect or the panel. The initial None also has no case below.
        if (type != myType)
        {
            myType = type;
            // Kept off until AfterPSPlay, so the effect cannot be clicked away while it plays.
            bgBtn.interactable = false;
            switch (myType)
            {
                case GuideBoxType.Fire:
                    Fire();
                    break;

                case GuideBoxType.Wood:
                    Wood();
                    break;

                case GuideBoxType.Water:
                    Water();
                    break;
            }
            //播放打开宝箱音效
            AudioSourceManager.Ins.Play(AudioEnum.GuideOpenBox);
        }
    }

    private void Fire()
    {
        images.SetActive(true);
        tmpPS = firePS;
        tmpPS.SetActive(true);

        tmpObj = firePanel;

        StartCoroutine(AfterPSPlay("群体攻击，充能爆发"));
        //开启按钮不可点，等到播放特效后，再显示数据，准备
    }

    private IEnumerator AfterPSPlay(string info)
    {
        // Fixed delay before the description and the character panel appear.
        yield return new WaitForSeconds(1.2f);
        bgBtn.interactable = true;
        srImage.SetActive(true);
        infoImage.SetActive(true);
        infoTxt.text = info;

        tmpObj.SetActive(true);
    }

    private void Wood()
    {
        images.SetActive(true);
        tmpPS = woodPS;
        tmpPS.SetActive(true);
        tmpObj = woodPanel;

        StartCoroutine(AfterPSPlay("单体攻击，狙击秒杀"));
    }

    private void Water()
    {
        images.SetActive(true);
        tmpPS = waterPS;
        tmpPS.SetActive(true);
        tmpObj = waterPanel;

        StartCoroutine(AfterPSPlay("群体减速，减速增伤"));
    }

    private void OnClickBtn()
    {
        // Clicks do nothing while no callback is stored.
        if (callBack != null)
        {
            // Disabled again so a second click during the animation cannot start another close.
            bgBtn.interactable = false;
            if (tmpPS != null)
            {
                tmpPS.SetActive(false);
            }

            images.SetActive(false);
            srImage.SetActive(false);
            infoImage.SetActive(false);

            //按钮缩小
            PlayClosePs();
        }
    }

    /// <summary>
    /// 播放缩小动画
    /// </summary>
    private void PlayClosePs()
    {
        //特效DOTween动画
        tmpObj.transform.Find("Images").gameObject.SetActive(false);

        tmpObj.transform.Find("Icon").GetComponent<Image>().enabled = true;

        // Scale and move both take one second, and only the move's completion triggers Close, so
        // both finish together.
        tmpObj.transform.DOScale(endScale, 1f);
        tmpObj.transform.DOMove(btnImageTS.transform.position, 1f).SetEase(Ease.OutQuad).OnComplete(Close);
    }

    private void Close()
    {
        tmpObj.gameObject.SetActive(false);
        gameObject.SetActive(false);
        // Runs after the box is deactivated, so the callback can reopen it through ChangeType.
        callBack();
    }
}
