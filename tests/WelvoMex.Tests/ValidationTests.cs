/*
 * Checks the shared library's per-field news rules, the helper that joins their messages, the
 * date, HTML and category helpers, and the business layer's refusal of bad input. The
 * assembly-wide attribute turns off parallel test runs, so tests here and in the web tests that
 * clear or fill the shared news table never overlap. Each rule returns an empty string when the
 * value passes and its message otherwise. The business layer gathers those messages in a fixed
 * field order and throws a ValidationException carrying them joined with pipes.
 */
using System;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.SharedLibrary.ValidationFramework;
using WelvoMex.Web.BusinessLayer;
using Xunit;
using NewsRules = WelvoMex.SharedLibrary.ValidationFramework.News;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelvoMex.Tests
{
    /// <summary>
    /// The shared library's rules and helpers, and the business layer's refusal of invalid input.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void TextValidatorsReportRequiredAndLength()
        {
            // Length limits are inclusive: a 50-character title and an 800-character text pass,
            // and one character more fails, although the messages say less than.
            Assert.Equal("News title is required", NewsRules.NewsTitleValidate(""));
            Assert.Equal("The news title must be less than 50 characters", NewsRules.NewsTitleValidate(new string('t', 51)));
            Assert.Equal("", NewsRules.NewsTitleValidate(new string('t', 50)));
            Assert.Equal("News text is required", NewsRules.NewsTextValidate(null));
            Assert.Equal("The news text must be less than 800 characters", NewsRules.NewsTextValidate(new string('t', 801)));
            Assert.Equal("", NewsRules.NewsTextValidate(new string('t', 800)));
            Assert.Equal("News RSS text is required", NewsRules.NewsRSSTextValidate(""));
            Assert.Equal("The news RSS text must be less than 800 characters", NewsRules.NewsRSSTextValidate(new string('t', 801)));
            // The link is optional, so null passes; only its 200-character limit is checked.
            Assert.Equal("", NewsRules.NewsLinkValidate(null));
            Assert.Equal("The news link must be less than 200 characters", NewsRules.NewsLinkValidate(new string('l', 201)));
        }

        [Fact]
        public void IdDateAndCategoryValidatorsReportMissingValues()
        {
            // Any identifier of zero or below counts as missing; 1 is the smallest that passes.
            Assert.Equal("News identifier is required.", NewsRules.NewsIdValidate(0));
            Assert.Equal("News identifier is required.", NewsRules.NewsIdValidate(-5));
            Assert.Equal("", NewsRules.NewsIdValidate(1));
            Assert.Equal("News date is required.", NewsRules.NewsDateValidate(null));
            Assert.Equal("", NewsRules.NewsDateValidate(DateTime.Now));
            // NewsCategory.None is the unset value and is refused like a missing date.
            Assert.Equal("News category is required.", NewsRules.NewsCategoryValidate(NewsCategory.None));
            Assert.Equal("", NewsRules.NewsCategoryValidate(NewsCategory.NetworkOutage));
        }

        [Fact]
        public void ValidationMessagesAreJoinedWithPipes()
        {
            Assert.Equal("A", Utility.GetValidationMessage("A", ""));
            // The second argument is the text gathered so far, and the first is appended after a
            // pipe; an empty string on either side adds no pipe.
            Assert.Equal("A|B", Utility.GetValidationMessage("B", "A"));
            Assert.Equal("A", Utility.GetValidationMessage("", "A"));
        }

        [Fact]
        public void BusinessLayerRefusesInvalidInputWithEveryMessageOnce()
        {
            ValidationException insert = Assert.Throws<ValidationException>(() =>
                NewsBusiness.InsertNews("", "", "", null, new string('l', 201), true, false, NewsCategory.None));
            // The messages come in the order title, text, RSS text, date, link, category, each
            // once; the link message is there because 201 characters break its limit, since a
            // missing link passes.
            Assert.Equal("News title is required|News text is required|News RSS text is required|News date is required.|"
                + "The news link must be less than 200 characters|News category is required.", insert.Message);

            Assert.Equal("News identifier is required.", Assert.Throws<ValidationException>(() => NewsBusiness.GetNewsArticle(0)).Message);
            Assert.Equal("News identifier is required.", Assert.Throws<ValidationException>(() => NewsBusiness.DeleteNews(0)).Message);
            // Update checks the identifier before the other fields, so its message leads; the
            // valid text and RSS text add nothing.
            Assert.Equal("News identifier is required.|News title is required", Assert.Throws<ValidationException>(() =>
                NewsBusiness.UpdateNews(0, "", "text", "feed", DateTime.Now, null, true, false, NewsCategory.Event)).Message);
        }

        [Fact]
        public void SharedHelpersFormatEncodeAndNameCategories()
        {
            DateTime date = new DateTime(2010, 1, 1, 10, 0, 0);
            // The hour comes out as given, with GMT appended to the RSS form.
            Assert.Equal("Fri, 01 Jan 2010 10:00:00 GMT", DateFormat.ConvertDateTimeToRSSFormat(date));
            Assert.Equal("January 1, 2010 10:00 AM", DateFormat.ConvertDateTimeToStandardFormat(date));
            // A null date yields an empty string instead of an exception.
            Assert.Equal("", DateFormat.ConvertDateTimeToRSSFormat(null));
            // Encoding runs in its own domain through Isolated; a null input encodes to an empty
            // string, leaving only the separator.
            Assert.Equal("&lt;b&gt;Alert&lt;/b&gt;|", Isolated.Run(() => EncodeText.EncodeHtmlText("<b>Alert</b>") + "|" + EncodeText.EncodeHtmlText(null)));
            // The full name is needed because News on its own is taken by the alias for the
            // validation rules; category names come back as words split by spaces.
            Assert.Equal("Network Outage", WelvoMex.SharedLibrary.News.GetNewsCategory(NewsCategory.NetworkOutage));
            Assert.Equal("Corporate News", WelvoMex.SharedLibrary.News.GetNewsCategory(NewsCategory.CorporateNews));
        }
    }
}
