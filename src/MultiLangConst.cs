/*
 * Static two-language lookup: LoadLanguageData fills the Chinese and English maps from a JSON file
 * under StreamingAssets, and ChangeLanguage picks which map GetValue reads.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class MultiLangConst
{
    private static Dictionary<string, string> LangMap_en = new Dictionary<string, string>();
    private static Dictionary<string, string> LangMap_cn = new Dictionary<string, string>();
    private static LanguageEnum Languagetype = LanguageEnum.CN;
    public static void ChangeLanguage(LanguageEnum languageType)
    {
        Languagetype = languageType;
    }

    /// <summary>
    /// Returns "N/A" when the key is missing from the current language's map, with no fallback to
    /// the other language.
    /// </summary>
    public static string GetValue(string key)
    {
        if (Languagetype == LanguageEnum.En && LangMap_en.ContainsKey(key))
        {
            return LangMap_en[key];
        }
        if (Languagetype == LanguageEnum.CN && LangMap_cn.ContainsKey(key))
        {
            return LangMap_cn[key];
        }
        return "N/A";
    }

    //多语言 数据
    public static void LoadLanguageData()
    {
        Debug.Log("开始读取多语言脚本");
        // 每行: key, 中文, English
        JsonData rows = JsonController.Instance.ReadFromFile(Application.streamingAssetsPath + "/Language/Language.json");
        // A repeated key overwrites the earlier text instead of throwing, because the indexer is
        // used rather than Add.
        foreach (JsonData row in rows)
        {
            LangMap_cn[row[0].ToString()] = row[1].ToString();
            LangMap_en[row[0].ToString()] = row[2].ToString();
        }
    }

}
