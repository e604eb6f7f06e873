using System.Text.RegularExpressions;

namespace IMComm.LanguageAction
{
    /// <summary>
    /// 判断文字是否为数字
    /// </summary>
    public class IsNumeric
    {
        /// <summary>
        /// True when the whole text is a number: digits with an optional sign and decimal point.
        /// Empty text is no number.
        /// </summary>
        public static bool IsNumber(string text)
        {
            return Regex.IsMatch(text, @"^[+-]?([0-9]+\.?[0-9]*|\.[0-9]+)\z");
        }
    }
}
