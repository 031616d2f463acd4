/*
 * Scene singleton for language switching: Awake selects Chinese and loads the text tables, and
 * SetupLanguage changes the language and then raises the static onLanguageChanged event so every
 * LocalizationText refreshes.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    private static LanguageManager _ins;
    public static LanguageManager Ins { get { return _ins; } }

    public delegate void OnLanguageChanged();
    public static OnLanguageChanged onLanguageChanged;

    void Awake()
    {
        _ins = this;
        MultiLangConst.ChangeLanguage(LanguageEnum.CN);//默认中文
        MultiLangConst.LoadLanguageData();
    }

    public void SetupLanguage(LanguageEnum languageType)
    {
        MultiLangConst.ChangeLanguage(languageType);
        if (onLanguageChanged != null)
        {
            onLanguageChanged();
        }
    }
}
