/*
 * Fills the Text or TextMeshProUGUI on its GameObject with the MultiLangConst value for key, once
 * at Start and again on every onLanguageChanged event, unsubscribing when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    [Header("Langkey")]
    [SerializeField]
    private string key = " ";
    private Text _text;
    private TMPro.TextMeshProUGUI _textMeshPro;

    void Awake()
    {
        LanguageManager.onLanguageChanged += onLanguageChanged;
    }

    void OnDestroy()
    {
        LanguageManager.onLanguageChanged -= onLanguageChanged;
    }

    // Start is called before the first frame update
    void Start()
    {
        _text = GetComponent<Text>();
        _textMeshPro = GetComponent<TMPro.TextMeshProUGUI>();
        onLanguageChanged();
    }

    /// <summary>
    /// A plain Text wins when both components exist; an event arriving before Start finds both null
    /// and changes nothing.
    /// </summary>
    void onLanguageChanged()
    {
        if (_text != null)
        {
            _text.text = MultiLangConst.GetValue(key);
            return;
        }
        if (_textMeshPro != null)
        {
            _textMeshPro.text = MultiLangConst.GetValue(key);
        }
    }
}
