/*
 * Exercises the news business layer and its data layer against the database through the same
 * static NewsBusiness calls a page would make. Two shared helpers support the tests: Insert adds
 * an article and finds it again by its title, and DeleteAll deletes every article GetAllNews
 * returns, one at a time. Most tests give their titles a random suffix so they can find their own
 * row among others. The feed test instead empties the table and expects exactly its four rows,
 * which holds only while nothing else writes news at the same time. TimeModified acts as a row
 * version: NewsData updates and deletes must match it and touch no row when it is stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.SharedLibrary.ValidationFramework;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.Web.DataLayer;
using WelvoMex.Web.Models;
using Xunit;

namespace WelvoMex.Tests
{
    /// <summary>
    /// Reading, adding, editing and deleting articles through NewsBusiness and NewsData, against the SQL Server stand-in.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Adds an article with fixed text, no link and the Event category. Single throws unless
        /// the title is unique, so callers pass a fresh one.
        /// </summary>
        internal static NewsArticle Insert(string title, DateTime date, bool active, bool secured)
        {
            Assert.True(NewsBusiness.InsertNews(title, "<b>Alert</b> text", "Feed " + title, date, null, active, secured, NewsCategory.Event));
            return NewsBusiness.GetAllNews().Single(n => n.NewsTitle == title);
        }

        internal static void DeleteAll()
        {
            foreach (NewsArticle article in NewsBusiness.GetAllNews())
            {
                NewsBusiness.DeleteNews(article.NewsId);
            }
        }

        [Fact]
        public void InsertedArticleIsListedAndReadBackWithEveryField()
        {
            string title = "Insert " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Seconds are set so the read-back check covers the time of day, not just the date.
            DateTime date = new DateTime(2026, 3, 4, 5, 6, 7);
            Assert.True(NewsBusiness.InsertNews(title, "<b>Alert</b> text", "Feed text", date, "http://example.org/a", false, true, NewsCategory.NetworkNews));
            NewsArticle listed = NewsBusiness.GetAllNews().Single(n => n.NewsTitle == title);

            NewsArticle read = NewsBusiness.GetNewsArticle(listed.NewsId);
            Assert.Equal(new object[] { title, "<b>Alert</b> text", "Feed text", date, "http://example.org/a", false, true, NewsCategory.NetworkNews },
                new object[] { read.NewsTitle, read.NewsText, read.NewsRSSText, read.NewsDate, read.NewsLink, read.Active, read.Secured, read.NewsCategory });
            Assert.NotEmpty(read.TimeModified);
        }

        [Fact]
        public void UpdateChangesAndDeleteRemovesTheArticle()
        {
            NewsArticle article = Insert("Update " + Guid.NewGuid().ToString("N").Substring(0, 8), DateTime.Now, true, false);

            Assert.True(NewsBusiness.UpdateNews(article.NewsId, "Changed title", "New text", "New feed", article.NewsDate, "http://example.org/b", false, true, NewsCategory.CorporateNews));
            NewsArticle changed = NewsBusiness.GetNewsArticle(article.NewsId);
            Assert.Equal("Changed title", changed.NewsTitle);
            Assert.Equal(NewsCategory.CorporateNews, changed.NewsCategory);
            // Each update must give the row a new TimeModified, and the stale test below relies on
            // that.
            Assert.NotEqual(article.TimeModified, changed.TimeModified);

            Assert.True(NewsBusiness.DeleteNews(article.NewsId));
            Assert.Null(NewsBusiness.GetNewsArticle(article.NewsId));
        }

        [Fact]
        public void FeedsAndLatestSelectAsTheSchemaSays()
        {
            DeleteAll();
            NewsArticle older = Insert("Public older", new DateTime(2026, 1, 1), true, false);
            NewsArticle secured = Insert("Secured", new DateTime(2026, 1, 2), true, true);
            NewsArticle latest = Insert("Public latest", new DateTime(2026, 1, 3), true, false);
            Insert("Inactive newest", new DateTime(2026, 1, 4), false, false);

            Func<IList<NewsArticle>, long[]> ids = list => list.Select(n => n.NewsId).ToArray();
            // The public feed holds active, unsecured rows, newest first: Jan 3 then Jan 1. The
            // inactive Jan 4 row and the secured Jan 2 row are left out.
            Assert.Equal(new[] { latest.NewsId, older.NewsId }, ids(NewsBusiness.GetPublicRSSNews()));
            // The full feed adds secured rows: Jan 3, Jan 2, Jan 1.
            Assert.Equal(new[] { latest.NewsId, secured.NewsId, older.NewsId }, ids(NewsBusiness.GetRSSNews()));
            Assert.Equal(latest.NewsId, NewsBusiness.GetLatestNews().NewsId);
            // Previous news is the full feed without its latest row: Jan 2, Jan 1.
            Assert.Equal(new[] { secured.NewsId, older.NewsId }, ids(NewsBusiness.GetPreviousNews()));
            // The inactive article still counts in GetAllNews.
            Assert.Equal(4, NewsBusiness.GetAllNews().Count);

            DeleteAll();
            Assert.Null(NewsBusiness.GetLatestNews());
        }

        [Fact]
        public void StaleTimeModifiedChangesNothing()
        {
            NewsArticle article = Insert("Stale " + Guid.NewGuid().ToString("N").Substring(0, 8), DateTime.Now, true, false);
            Assert.True(NewsBusiness.UpdateNews(article.NewsId, article.NewsTitle, "Newer text", "Feed", article.NewsDate, null, true, false, NewsCategory.Event));

            // The business update above changed TimeModified, so this old value matches no row.
            // NewsData reports 0 rows rather than throwing.
            Assert.Equal(0, NewsData.UpdateNews(article.NewsId, "Lost update", "Text", "Feed", article.NewsDate, null, true, false, NewsCategory.Event, article.TimeModified));
            Assert.Equal(0, NewsData.DeleteNews(article.NewsId, article.TimeModified));
            Assert.Equal("Newer text", NewsBusiness.GetNewsArticle(article.NewsId).NewsText);
            NewsBusiness.DeleteNews(article.NewsId);
        }

        [Fact]
        public void MissingArticleCannotBeUpdatedOrDeleted()
        {
            const string NotFound = "News Article not found.  Please enter a valid News ID and try again.";
            // Assumes no article has id 987654. For a missing id, the business layer throws
            // ValidationException instead of returning false.
            Assert.Equal(NotFound, Assert.Throws<ValidationException>(() => NewsBusiness.DeleteNews(987654)).Message);
            Assert.Equal(NotFound, Assert.Throws<ValidationException>(() =>
                NewsBusiness.UpdateNews(987654, "Title", "Text", "Feed", DateTime.Now, null, true, false, NewsCategory.Event)).Message);
        }
    }
}
