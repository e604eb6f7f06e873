/*
 * Checks three helpers with fixed inputs: the script finder LanguageChange2, the whole-text number
 * match of IsNumeric and the box fitting of ImgThumbnail. No window and no shared state are
 * involved, so the tests run in any order.
 */
using System.Drawing;
using Glass;
using IMComm.LanguageAction;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        [Fact]
        public void The_script_of_the_first_letter_that_has_one_is_found_else_the_default()
        {
            Assert.Equal(LangeuageEnum2.Chinese, LanguageChange2.getLanguageFromText("你好", LangeuageEnum2.English));
            // The C of Café is a letter below U+0250, so English wins though Chinese comes later;
            // digits, comma and spaces are skipped.
            Assert.Equal(LangeuageEnum2.English, LanguageChange2.getLanguageFromText("12, Café 你好", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Korean, LanguageChange2.getLanguageFromText("안녕하세요", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Mongolian, LanguageChange2.getLanguageFromText("ᠮᠣᠩᠭᠣᠯ", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Uyghur, LanguageChange2.getLanguageFromText("ئۇيغۇرچە", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Tibetan, LanguageChange2.getLanguageFromText("བོད་ཡིག", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Kazakh, LanguageChange2.getLanguageFromText("Қазақша", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Yi, LanguageChange2.getLanguageFromText("ꆈꌠꁱꂷ", LangeuageEnum2.Chinese));
            Assert.Equal(LangeuageEnum2.Korean, LanguageChange2.getLanguageFromText("", LangeuageEnum2.Korean));
            // Digits, dashes, spaces and punctuation hit no block and are no letters, so the
            // default comes back.
            Assert.Equal(LangeuageEnum2.Chinese, LanguageChange2.getLanguageFromText(" 2024-01-01 !? ", LangeuageEnum2.Chinese));
        }

        [Fact]
        public void Only_a_whole_number_is_a_number()
        {
            Assert.True(IsNumeric.IsNumber("2024"));
            Assert.True(IsNumeric.IsNumber("-3.5"));
            Assert.True(IsNumeric.IsNumber("+.5"));
            Assert.False(IsNumeric.IsNumber("12a"));
            Assert.False(IsNumeric.IsNumber("1.2.3"));
            Assert.False(IsNumeric.IsNumber("hello"));
            Assert.False(IsNumeric.IsNumber(""));
            // A lone sign fails because the pattern needs at least one digit before or after the
            // point.
            Assert.False(IsNumeric.IsNumber("-"));
        }

        [Fact]
        public void A_thumbnail_keeps_small_images_and_scales_large_ones_into_the_box()
        {
            Assert.Null(ImgThumbnail.GetThumbnail(null, 100, 100));
            Bitmap small = new Bitmap(100, 40);
            Assert.Same(small, ImgThumbnail.GetThumbnail(small, 100, 100));
            // Scale is min(100/300, 100/200) = 1/3: 100 wide, and 200/3 = 66.67 truncated to 66.
            Assert.Equal(new Size(100, 66), ImgThumbnail.GetThumbnail(new Bitmap(300, 200), 100, 100).Size);
            // Here height limits: min(100/200, 100/400) = 1/4, giving 50 x 100.
            Assert.Equal(new Size(50, 100), ImgThumbnail.GetThumbnail(new Bitmap(200, 400), 100, 100).Size);
        }
    }
}
