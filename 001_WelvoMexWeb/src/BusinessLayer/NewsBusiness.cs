using System;
using System.Collections.Generic;
using System.Transactions;
using WelvoMex.Web.DataLayer;
using WelvoMex.Web.Models;
using WelvoMex.SharedLibrary.Enumerations;
using WelvoMex.SharedLibrary.ValidationFramework;

namespace WelvoMex.Web.BusinessLayer
{
    using News = WelvoMex.SharedLibrary.ValidationFramework.News;

    /// <summary>
    /// This class is used to determine what the website is to do.
    /// </summary>
    /// <remarks>
    /// Depends on class NewsData.
    /// All methods can throw an exception.
    /// All methods are public and static.
    /// </remarks>
    public sealed class NewsBusiness
    {
        /// <summary>
        /// Private constructor to prevent the instance from being created.
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        private NewsBusiness() { }

        /// <summary>
        /// Method used to retrieve all previous news.
        /// </summary>
        /// <returns>
        /// This method returns a generic list of NewArticle.
        /// </returns>
        /// <remarks>
        /// Calls method GetPreviousNews in class NewsData.
        /// </remarks>
        public static IList<NewsArticle> GetPreviousNews()
        {
            // Every method here uses the same pattern: validate, throw ValidationException with
            // all messages combined, then call NewsData.
            IList<NewsArticle> newsList = null;

            newsList = NewsData.GetPreviousNews();

            return newsList;
        }

        /// <summary>
        /// Method used to retrieve RSS news.
        /// </summary>
        /// <returns>
        /// This method returns a generic list of NewArticle.
        /// </returns>
        /// <remarks>
        /// Calls method GetRSSNews in class NewsData.
        /// </remarks>
        public static IList<NewsArticle> GetRSSNews()
        {
            IList<NewsArticle> newsList = null;

            newsList = NewsData.GetRSSNews();

            return newsList;
        }

        /// <summary>
        /// Method used to retrieve public RSS news.
        /// </summary>
        /// <returns>
        /// This method returns a generic list of NewArticle.
        /// </returns>
        /// <remarks>
        /// Calls method GetPublicRSSNews in class NewsData.
        /// </remarks>
        public static IList<NewsArticle> GetPublicRSSNews()
        {
            IList<NewsArticle> newsList = null;

            newsList = NewsData.GetPublicRSSNews();

            return newsList;
        }

        /// <summary>
        /// Method used to retrieve all news in the database.
        /// </summary>
        /// <returns>
        /// This method returns a generic list of NewsArticle.
        /// </returns>
        /// <remarks>
        /// Calls method GetAllNews in class NewsData.
        /// </remarks>
        public static IList<NewsArticle> GetAllNews()
        {
            IList<NewsArticle> newsList = null;

            newsList = NewsData.GetAllNews();

            return newsList;
        }

        /// <summary>
        /// Method used to retrieve latest news.
        /// </summary>
        /// <returns>
        /// This method returns an instance of NewsArticle.
        /// </returns>
        /// <remarks>
        /// Calls method GetLatestNews in class NewsData.
        /// </remarks>
        public static NewsArticle GetLatestNews()
        {
            NewsArticle news = null;

            news = NewsData.GetLatestNews();

            return news;
        }

        /// <summary>
        /// Method used to retrieve news for the given NewsID.
        /// </summary>
        /// <param name="newsId">NewsID of the news article to find.</param>
        /// <returns>
        /// This method returns an instance of NewsArticle.
        /// </returns>
        /// <remarks>
        /// The parameter is required.
        /// Calls method GetNewsArticle in class NewsData.
        /// </remarks>
        public static NewsArticle GetNewsArticle(Int64 newsId)
        {
            String validationErrorMessage = String.Empty;
            String validationMessage = String.Empty;
            NewsArticle news = null;

            /* validate input fields */
            validationErrorMessage = News.NewsIdValidate(newsId);
            // Each call folds the latest error into the running message, so every invalid field is
            // reported together.
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);

            /* check for validation error */
            if (!String.IsNullOrEmpty(validationMessage))
            {
                // Callers rely on ValidationException being the only expected failure; the page
                // catches this type alone.
                throw new ValidationException(validationMessage);
            }

            /* get news record */
            news = NewsData.GetNewsArticle(newsId);

            /* return value */
            return news;
        }

        /// <summary>
        /// Method used to insert a new record.
        /// </summary>
        /// <param name="newsTitle">Title of the news article to insert.</param>
        /// <param name="newsText">Text of the news article to insert.</param>
        /// <param name="newsRSSText">RSS Text of the news article to insert.</param>
        /// <param name="newsDate">Date of the news article to insert.</param>
        /// <param name="newsLink">Link of the news article to insert.</param>
        /// <param name="active">True if news article is active to insert.</param>
        /// <param name="secured">True if news article is secure to insert.</param>
        /// <param name="newsCategory">Enumeration of News Category.</param>
        /// <returns>
        /// This method returns true if record is successfully added, otherwise it returns false.
        /// </returns>
        /// <remarks>
        /// The parameter values are required.
        /// Calls method InsertNews in class NewsData.
        /// </remarks>
        public static bool InsertNews(String newsTitle, String newsText, String newsRSSText, DateTime? newsDate, String newsLink, bool active, bool secured, NewsCategory newsCategory)
        {
            String validationErrorMessage = String.Empty;
            String validationMessage = String.Empty;

            /* validate input fields */
            validationErrorMessage = News.NewsTitleValidate(newsTitle);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsTextValidate(newsText);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsRSSTextValidate(newsRSSText);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsDateValidate(newsDate);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsLinkValidate(newsLink);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsCategoryValidate(newsCategory);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);

            /* check for validation error */
            if (!String.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            /* used for return value */
            bool returnValue = false;

            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int recordCount = 0;

                    // recordCount is the number of affected rows. Zero leaves the scope
                    // uncompleted, so the work rolls back when the scope is disposed.
                    recordCount = NewsData.InsertNews(newsTitle, newsText, newsRSSText, newsDate, newsLink, active, secured, newsCategory);
                    if (recordCount > 0)
                    {
                        /* set return value */
                        returnValue = true;
                    }

                    if (returnValue)
                    {
                        // Complete is called only after a successful write. Leaving the using
                        // block without it rolls the work back.
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                returnValue = false;
            }
            catch
            {
                throw;
            }

            /* return value */
            return returnValue;
        }

        /// <summary>
        /// Method used to update the news article for the given NewsID.
        /// </summary>
        /// <param name="newsId">NewsID of the record to update.</param>
        /// <param name="newsTitle">Title of the news article to update.</param>
        /// <param name="newsText">Text of the news article to update.</param>
        /// <param name="newsRSSText">RSS Text of the news article to update.</param>
        /// <param name="newsDate">Date of the news article to update.</param>
        /// <param name="newsLink">Link of the news article to update.</param>
        /// <param name="active">True if news article is active to update.</param>
        /// <param name="secured">True if news article is secure to update.</param>
        /// <param name="newsCategory">Enumeration of News Category.</param>
        /// <returns>
        /// This method returns true if record is successfully updated, otherwise it returns false.
        /// </returns>
        /// <remarks>
        /// The parameter values are required.
        /// Calls method UpdateNews in class NewsData.
        /// </remarks>
        public static bool UpdateNews(Int64 newsId, String newsTitle, String newsText, String newsRSSText, DateTime? newsDate, String newsLink, bool active, bool secured, NewsCategory newsCategory)
        {
            String validationErrorMessage = String.Empty;
            String validationMessage = String.Empty;
            NewsArticle news = null;

            /* validate input fields */
            validationErrorMessage = News.NewsIdValidate(newsId);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsTitleValidate(newsTitle);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsRSSTextValidate(newsRSSText);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsTextValidate(newsText);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsDateValidate(newsDate);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsLinkValidate(newsLink);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);
            validationErrorMessage = News.NewsCategoryValidate(newsCategory);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);

            /* check for validation error */
            if (!String.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            /* try to get the news info for the given NewsId */
            news = GetNewsArticle(newsId);

            /* check if news article was found */
            if (news == null)
            {
                /* raise validation exception */
                throw new ValidationException(WebResources.News_NewsArticleNotFound);
            }

            /* used for return value */
            bool returnValue = false;

            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int recordCount = 0;

                    // Zero rows can also mean the stored TimeModified no longer matches the value
                    // read just before. The caller then sees false.
                    recordCount = NewsData.UpdateNews(newsId, newsTitle, newsText, newsRSSText, newsDate, newsLink, active, secured, newsCategory, news.TimeModified);
                    if (recordCount > 0)
                    {
                        /* set return value */
                        returnValue = true;
                    }

                    if (returnValue)
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                returnValue = false;
            }
            catch
            {
                throw;
            }

            /* return value */
            return returnValue;
        }

        /// <summary>
        /// Method used to delete the news article for the given NewsID.
        /// </summary>
        /// <param name="newsId">NewsID of the record to delete.</param>
        /// <returns>
        /// This method returns true if record is successfully deleted, otherwise it returns false.
        /// </returns>
        /// <remarks>
        /// The parameter value is required.
        /// Calls method DeleteNews in class NewsData.
        /// </remarks>
        public static bool DeleteNews(Int64 newsId)
        {
            String validationErrorMessage = String.Empty;
            String validationMessage = String.Empty;
            NewsArticle news = null;

            /* validate input fields */
            validationErrorMessage = News.NewsIdValidate(newsId);
            validationMessage = Utility.GetValidationMessage(validationErrorMessage, validationMessage);

            /* check for validation error */
            if (!String.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            /* try to get the news info for the given NewsId */
            news = GetNewsArticle(newsId);

            /* check if news article was found */
            if (news == null)
            {
                /* raise validation exception */
                throw new ValidationException(WebResources.News_NewsArticleNotFound);
            }

            /* used for return value */
            bool returnValue = false;

            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int recordCount = 0;

                    // The delete follows the same rule: it passes the TimeModified read just
                    // before, and zero rows returns false.
                    recordCount = NewsData.DeleteNews(newsId, news.TimeModified);
                    if (recordCount > 0)
                    {
                        /* set return value */
                        returnValue = true;
                    }

                    if (returnValue)
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                returnValue = false;
            }
            catch
            {
                throw;
            }

            /* return value */
            return returnValue;
        }
    }
}
