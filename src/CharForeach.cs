/*
 * Types a line of UI text one character at a time. The text is either a single string or an array
 * of strings shown in turn. A click on BGPanel does one of three things: it finishes the current
 * line at once, moves to the next array entry, or, after the last entry, calls the caller's
 * callback. As characters are typed, placeholder characters are replaced by color-tagged fragments
 * from GuideConfig.showWordsUBB. The coroutine, the click handler and the entry points all read
 * isStarting to tell whether typing is still in progress.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Core.Utilities;
using UnityEngine;
using UnityEngine.UI;

//文字打出来
public class CharForeach : MonoBehaviour
{
    //每个字出来的间隔
    public float letterPause = 1f;

    private string word;

    private Text text;

    public delegate void CallBack();

    private System.Action callBack;

    private System.Action callBackFinal;

    private string[] wordArray;

    private int arrayIndex;

    /// <summary>
    /// True only while TypeText is running; ShowWordImmediately clears it when typing is skipped.
    /// </summary>
    private bool isStarting;

    private void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
        transform.Find("BGPanel").GetComponent<Button>().onClick.AddListener(OnClickBtn);
    }

    public void StartShowWord(string str, System.Action cb)
    {
        word = str;
        text.text = "";
        callBack = cb;
        callBackFinal = null;
        // The coroutine is started by name so that StopCoroutine("TypeText") in
        // ShowWordImmediately can stop it.
        StartCoroutine("TypeText");
    }

    /// <summary>
    /// 数组轮训显示
    /// </summary>
    /// <param name="str"></param>
    /// <param name="cb"></param>
    public void StartShowWord(string[] str, System.Action cb)
    {
        // A new array is ignored while a line is still being typed.
        if (!isStarting)
        {
            wordArray = str;
            arrayIndex = 0;
            word = wordArray[arrayIndex];
            text.text = "";
            callBack = cb;
            callBackFinal = null;
            StartCoroutine("TypeText");
        }
    }

    /// <summary>
    /// 数组跑完调用另一个函数
    /// </summary>
    public void StartFinalShowWord(string[] str, System.Action cb, System.Action cb2)
    {
        if (!isStarting)
        {
            wordArray = str;
            arrayIndex = 0;
            word = wordArray[arrayIndex];
            text.text = "";
            callBack = cb;
            callBackFinal = cb2;
            StartCoroutine("TypeText");
        }
    }

    private void OnClickBtn()
    {
        //正在跑
        if (isStarting)
        {
            ShowWordImmediately();
        }
        else if (wordArray != null && arrayIndex != wordArray.Length - 1)
        {
            //如果没跑完，跳转到下一个
            arrayIndex = arrayIndex + 1;
            // Example: with three entries, idle clicks move the index 0 to 1 to 2. At index 2,
            // which equals Length - 1, the next idle click falls through to callBack instead.
            word = wordArray[arrayIndex];
            text.text = "";
            StartCoroutine("TypeText");
        }
        //如果跑完，直接回调
        else if (null != callBack)
        {
            callBack();
        }
    }

    public void ShowWordImmediately()
    {
        if (isStarting)
        {
            StopCoroutine("TypeText");
            isStarting = false;
            // The text is cleared first because SetText appends, and the whole line is then
            // rebuilt through SetText so placeholders expand the same way as when typed.
            text.text = "";
            char[] charArray = word.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                SetText(charArray[i]);
            }
            if (null != callBackFinal)
            {
                callBackFinal();
            }
        }
    }

    private IEnumerator TypeText()
    {
        isStarting = true;
        char[] charArray = word.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            SetText(charArray[i]);
            yield return new WaitForSeconds(letterPause);
        }
        isStarting = false;
        // Runs after every entry that finishes typing, not only after the last array entry.
        if (null != callBackFinal)
        {
            callBackFinal();
        }
    }

    private void SetText(char c)
    {
        // Each placeholder character is replaced by the showWordsUBB fragment at a fixed index;
        // any other character is appended unchanged.
        if (c.Equals('$'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[0];
        }
        else if (c.Equals('%'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[1];
        }
        else if (c.Equals('`'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[2];
        }
        else if (c.Equals('&'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[3];
        }
        else if (c.Equals('*'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[4];
        }
        else if (c.Equals('<'))
        {
            text.text = text.text + GuideConfig.showWordsUBB[5];
        }
        else
        {
            text.text += c.ToString();
        }
    }
}
