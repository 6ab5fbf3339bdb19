// Stand-in for UnityEngine.UI.InputField (Unity uGUI): text kept to the character limit and validation, onValueChanged on each change, onEndEdit when typing ends (the first typed key replaces the old text).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType { Standard = 0, Alphanumeric = 4, Custom = 9 }
        public enum CharacterValidation { None = 0, Alphanumeric = 3 }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] ContentType m_ContentType;
        [SerializeField] Text m_Placeholder;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnValidateInput onValidateInput { get; set; }
        [field: SerializeField] public int characterLimit { get; set; }
        [field: SerializeField] public CharacterValidation characterValidation { get; set; }
        /// <summary>
        /// A placeholder that is not a Text is stored as null here, while Unity's InputField keeps
        /// any Graphic given as its placeholder.
        /// </summary>
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value as Text; } }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set
            {
                m_ContentType = value;
                if (value == ContentType.Standard) characterValidation = CharacterValidation.None;
                if (value == ContentType.Alphanumeric) characterValidation = CharacterValidation.Alphanumeric;
            }
        }

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "", s = "";
                if (onValidateInput == null && characterValidation == CharacterValidation.None) s = v;
                else foreach (char c in v) Append(ref s, c);
                if (characterLimit > 0 && s.Length > characterLimit) s = s.Substring(0, characterLimit);
                if (s == m_Text) return;
                m_Text = s;
                onValueChanged.Invoke(s);
            }
        }

        void Append(ref string s, char c)
        {
            if (characterLimit > 0 && s.Length >= characterLimit) return;
            if (onValidateInput != null) c = onValidateInput(s, s.Length, c);
            else if (characterValidation == CharacterValidation.Alphanumeric && !(c < 128 && char.IsLetterOrDigit(c))) c = '\0';
            if (c != '\0') s += c;
        }

        internal void Type(string typed)
        {
            string s = "";
            foreach (char c in typed)
            {
                int before = s.Length;
                Append(ref s, c);
                if (s.Length > before) { m_Text = s; onValueChanged.Invoke(s); }
            }
            if (typed.Length == 0 && m_Text != "") { m_Text = ""; onValueChanged.Invoke(""); }
            onEndEdit.Invoke(m_Text);
        }
    }
}
