/*
 * Checks the bilingual class-name and intro text helpers and the parsing of gem usage reports,
 * covering the valid class codes, the out-of-range fallbacks and malformed report strings.
 */
using RollOfTheScout.Shared;
using RollOfTheScoutClient;
using Xunit;

namespace RollOfTheScout.Tests
{
    public class TextTests
    {
        [Fact]
        public void EveryClassHasANameAndBilingualTextsAndOtherCodesFallBack()
        {
            Assert.Equal("MilesSoul · 迈尔斯残魂", ClassNames.Describe(26));
            Assert.Equal("Keywords: Solo reward · Company penalty · Radius check\n关键词：独行奖励、结伴惩罚、半径检测", ClassIntroText.Keywords(23));
            // Codes 1 to 34 form the valid range: each must give a real name, keyword and intro
            // texts of exactly two lines, English then Chinese, and Intro must equal IntroLine.
            for (int code = 1; code <= 34; code++)
            {
                Assert.DoesNotContain("None", ClassNames.Describe(code));
                Assert.Matches("^Keywords: .+\n关键词：.+$", ClassIntroText.KeywordsLine(code));
                Assert.Matches("^[^\n]+\n[^\n]+$", ClassIntroText.IntroLine(code));
                Assert.Equal(ClassIntroText.Intro(code), ClassIntroText.IntroLine(code));
            }
            // Codes 0, 35 and -1 lie just outside both ends of the range and must fall back to the
            // "None" name and empty texts.
            foreach (int code in new[] { 0, 35, -1 })
            {
                Assert.Equal("None · 无职业", ClassNames.Describe(code));
                Assert.Equal("", ClassIntroText.Keywords(code));
                Assert.Equal("", ClassIntroText.Intro(code));
            }
            Assert.Equal("[职业介绍 / Class Intro] ", ClassIntroText.TitlePrefix);
        }

        [Theory]
        [InlineData("Amulet_Clone|0", true)]
        [InlineData("Amulet_InfiniteStamina|3", true)]
        [InlineData(null, false)]
        [InlineData("|1", false)]
        [InlineData("Amulet_Clone|", false)]
        [InlineData("Amulet_Unknown|0", false)]
        [InlineData("Amulet_Clone|4", false)]
        [InlineData("Amulet_Clone|-1", false)]
        [InlineData("Amulet_Clone|x", false)]
        [InlineData("Amulet_Clone|0|1", false)]
        public void AUsageReportNeedsAKnownGemAndAUsageFromZeroToThree(string data, bool valid)
        {
            Assert.Equal(valid, MilesSoulLocal.TryParseUsageReport(data, out string gem, out int usage));
            // On success the out values must rebuild the input exactly, so the parser neither
            // trims nor reformats the gem name or the usage.
            if (valid) Assert.Equal(data, gem + "|" + usage);
        }
    }
}
