/*
 * Holds one news article as a plain serializable data object, with no logic beyond storing values.
 * It offers an empty constructor that leaves every field at its declared default, and a full
 * constructor that sets all ten fields at once. Each public property reads and writes its own
 * private backing field directly.
 */
using System;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;

namespace WelvoMex.Web.Models
{
    /// <summary>
    /// model for news article
    /// </summary>
    [Serializable]
    public class NewsArticle
    {
        /// <summary>
        /// Leaves every field at its declared default: id 0, both flags false, date null, and the
        /// string fields empty rather than null.
        /// </summary>
        public NewsArticle()
        {
        }

        /// <summary>
        /// Copies each argument as given, with no checks, so a null string argument replaces the
        /// empty-string default with null.
        /// </summary>
        public NewsArticle(long newsId, string newsTitle, string newsText, string newsRSSText, DateTime? newsDate, string newsLink, bool active, bool secured, NewsCategory newsCategory, string timeModified)
        {
            this._NewsId = newsId;
            this._NewsTitle = newsTitle;
            this._NewsText = newsText;
            this._NewsRSSText = newsRSSText;
            this._NewsDate = newsDate;
            this._NewsLink = newsLink;
            this._Active = active;
            this._Secured = secured;
            this._NewsCategory = newsCategory;
            this._TimeModified = timeModified;
        }

        #region Getters and Setters

        /// <summary>
        /// news id
        /// </summary>
        public long NewsId
        {
            get { return _NewsId; }
            set { _NewsId = value; }
        }
        
        /// <summary>
        /// news title
        /// </summary>
        public string NewsTitle
        {
            get { return _NewsTitle; }
            set { _NewsTitle = value; }
        }

        /// <summary>
        /// news text
        /// </summary>
        public string NewsText
        {
            get { return _NewsText; }
            set { _NewsText = value; }
        }

        /// <summary>
        /// news rss text
        /// </summary>
        public string NewsRSSText
        {
            get { return _NewsRSSText; }
            set { _NewsRSSText = value; }
        }

        /// <summary>
        /// news date
        /// </summary>
        public DateTime? NewsDate
        {
            get { return _NewsDate; }
            set { _NewsDate = value; }
        }

        /// <summary>
        /// news link
        /// </summary>
        public string NewsLink
        {
            get { return _NewsLink; }
            set { _NewsLink = value; }
        }

        /// <summary>
        /// news active flag
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        /// <summary>
        /// news secured flag
        /// </summary>
        public bool Secured
        {
            get { return _Secured; }
            set { _Secured = value; }
        }

        /// <summary>
        /// news category
        /// </summary>
        public NewsCategory NewsCategory
        {
            get { return _NewsCategory; }
            set { _NewsCategory = value; }
        }

        /// <summary>
        /// news time modified
        /// </summary>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Stays 0 until it is set, because the empty constructor does not assign it.
        /// </summary>
        private long _NewsId;
        private string _NewsTitle = string.Empty;
        private string _NewsText = string.Empty;
        private string _NewsRSSText = string.Empty;
        /// <summary>
        /// Null means the article has no date; this is why the type is a nullable DateTime rather
        /// than a plain DateTime.
        /// </summary>
        private DateTime? _NewsDate = null;
        private string _NewsLink = string.Empty;
        private bool _Active;
        private bool _Secured;
        /// <summary>
        /// With the empty constructor this holds the enum's zero value, because no initializer is
        /// given.
        /// </summary>
        private NewsCategory _NewsCategory;
        /// <summary>
        /// Kept as text rather than a DateTime, so no date parsing or formatting is applied to it
        /// here.
        /// </summary>
        private string _TimeModified = string.Empty;

        #endregion
    }
}
