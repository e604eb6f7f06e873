/*
 * Names the scripts LanguageChange2.getLanguageFromText picks by the Unicode block of a letter.
 */
namespace IMComm.LanguageAction
{
    /// <summary>
    /// 消息文字的语种（按书写文字区分）
    /// </summary>
    public enum LangeuageEnum2
    {
        Chinese,
        English,
        Korean,
        Mongolian,
        Uyghur,
        Tibetan,
        Kazakh,
        Yi
    }
}
