// Stand-in for UnityEngine.UI.Text (Unity uGUI): the text and its settings are kept; the preferred width counts half an em for narrow and a full em for wide (CJK) characters, rich-text tags left out.
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        [field: SerializeField] public int fontSize { get; set; } = 14;
        [field: SerializeField] public FontStyle fontStyle { get; set; }
        [field: SerializeField] public bool resizeTextForBestFit { get; set; }
        [field: SerializeField] public VerticalWrapMode verticalOverflow { get; set; }

        public float preferredWidth
        {
            get
            {
                string plain = Regex.Replace(m_Text, "</?(b|i|size|color)(=[^>]*)?>", "");
                return plain.Split('\n').Max(line => line.Sum(c => c < 0x2E80 ? 0.5f : 1f)) * fontSize;
            }
        }
    }
}
