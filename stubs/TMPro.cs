// Stand-in for TextMesh Pro (headless): TMP_Text, TextMeshProUGUI, TextMeshPro as text holders.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
