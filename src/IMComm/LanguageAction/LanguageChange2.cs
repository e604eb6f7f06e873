namespace IMComm.LanguageAction
{
    /// <summary>
    /// 根据文字所属的 Unicode 区块判断语种
    /// </summary>
    public class LanguageChange2
    {
        /// <summary>
        /// The script of the first letter of the text that belongs to one of the known scripts.
        /// Text with no such letter (empty, digits, punctuation) gives defaultLanguage.
        /// </summary>
        public static LangeuageEnum2 getLanguageFromText(string text, LangeuageEnum2 defaultLanguage)
        {
            foreach (char c in text)
            {
                if ((c >= '\u4E00' && c <= '\u9FFF') || (c >= '\u3400' && c <= '\u4DBF') || (c >= '\uF900' && c <= '\uFAFF'))
                    return LangeuageEnum2.Chinese;
                if (c < '\u0250' && char.IsLetter(c))
                    return LangeuageEnum2.English;
                if ((c >= '\uAC00' && c <= '\uD7AF') || (c >= '\u1100' && c <= '\u11FF') || (c >= '\u3130' && c <= '\u318F'))
                    return LangeuageEnum2.Korean;
                if (c >= '\u1800' && c <= '\u18AF')
                    return LangeuageEnum2.Mongolian;
                if (c >= '\u0F00' && c <= '\u0FFF')
                    return LangeuageEnum2.Tibetan;
                if ((c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC'))
                    return LangeuageEnum2.Uyghur;
                if (c >= '\u0400' && c <= '\u04FF')
                    return LangeuageEnum2.Kazakh;
                if (c >= '\uA000' && c <= '\uA4CF')
                    return LangeuageEnum2.Yi;
            }
            return defaultLanguage;
        }
    }
}
