/*
 * Asks for a nickname and hands it to the callback given to Init, then destroys the panel. Giving
 * up sends a generated guest name instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InputNamePanel : MonoBehaviour
{
    private InputField input;
    private Action<string> callBack;
    void Start()
    {
        input = transform.Find("InputFieldName").GetComponent<InputField>();
        transform.Find("OKBtn").GetComponent<Button>().onClick.AddListener(OnClickOKBtn);
        transform.Find("GiveUpBtn").GetComponent<Button>().onClick.AddListener(OnClickGiveUpBtn);
    }

    public void Init(Action<string> ac)
    {
        callBack = ac;
    }
    void OnClickOKBtn()
    {
        // An empty name keeps the panel open; only a non-empty one is sent.
        if (input.text != "")
        {
            if (callBack != null)
            {
                callBack(input.text);
            }
            Destroy(gameObject);
        }
        else
        {
            Debug.Log("没有输入名字");
        }
    }
    void OnClickGiveUpBtn()
    {
        if (callBack != null)
        {
            string _name = GetRandomName();
            callBack(_name);
        }
        Destroy(gameObject);
    }
    string GetRandomName()
    {
        // A fixed prefix plus the current time's five fraction-of-second digits, so two names made
        // at once can match.
        return "游客" + DateTime.Now.ToString("fffff");
    }
}
