using System;
using System.Linq;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.Models;
using Xunit;

namespace WelvoMex.Tests
{
    public class DataTests
    {
        [Fact]
        public void InsertedArticleIsListedAndReadBack()
        {
            DateTime date = new DateTime(2026, 3, 4, 5, 6, 7);
            Assert.True(NewsBusiness.InsertNews("Probe title", "<b>Alert</b> text", "Feed text", date, "http://example.org/a", true, false, NewsCategory.Event));
            NewsArticle listed = NewsBusiness.GetAllNews().First(n => n.NewsTitle == "Probe title");
            NewsArticle read = NewsBusiness.GetNewsArticle(listed.NewsId);
            Assert.Equal("<b>Alert</b> text", read.NewsText);
            Assert.Equal(date, read.NewsDate);
            Assert.Equal(NewsCategory.Event, read.NewsCategory);
        }
    }
}
