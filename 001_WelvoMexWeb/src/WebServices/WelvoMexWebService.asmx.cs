/*
 * Exposes three SOAP web methods that return news articles as a DataSet holding one table named
 * NewsTable. Each method follows the same path. It refuses the call with a server fault when the
 * web app config disables web services, and with a client fault when the caller's validation key
 * differs from the configured one. It then fetches articles from NewsBusiness and copies them into
 * a freshly built nine-column table. Faults are built by WebServiceErrors.RaiseException:
 * validation errors become client faults, SOAP faults already built pass through unchanged, and
 * anything else becomes a server fault carrying the exception's message and source.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.UI;
using System.Web;

using WelvoMex.Web;
using WelvoMex.Web.Models;
using WelvoMex.Web.WebLibrary;
using WelvoMex.Web.WebServices;
using WelvoMex.Web.BusinessLayer;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.ValidationFramework;
using WelvoMex.SharedLibrary.SharedEnums;


namespace WelvoMex.Web.WebServices
{
    /// <summary>
    /// This class handles all of WelvoMex's WebMethods.
    /// </summary>
    [WebService(Namespace = "http://GarneNor/WelvoMexWebService/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WelvoMexWebService : WebService
    {
        #region Web Methods - General
        /// <summary>
        /// This web method runs on web apps and will return the latest active news
        /// article if one exists.
        /// </summary>
        /// <param name="validationKey">The validation key to verify the request is valid.</param>
        /// <returns>A dataset of the latest news.</returns>
        /// <exception cref="SoapException">A SOAP faultcode indicating what exception occured.</exception>
        [WebMethod]
        public DataSet GetLatestNews(string validationKey)
        {
            // The outer try lets the two guard faults thrown below, which are SoapExceptions,
            // reach the catch (SoapException) clause and be rethrown as built instead of being
            // rewrapped by the general Exception handler.
            try
            {
                /**************************************************
				 * WEB CONFIG VALUES
				 * Verify the web app is configured to use the web services.       
				 **************************************************/
                if (!WebAppConfig.UseWebService)
                {
                    // The config check comes first, so when web services are disabled the caller
                    // gets this server fault even if its key is also wrong. The current method's
                    // name, read from a new StackFrame, fills both the actor and the error source,
                    // for example "GetLatestNews".
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_WebServicesNotEnabled,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Server);
                }

                // verify the request validation key is correct.
                if (validationKey != WebAppConfig.ValidationKey)
                {
                    // The key is compared with plain string equality, so it must match the
                    // configured value exactly, including case. A mismatch is reported as the
                    // caller's error through the Client fault code.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_ValidationKeyDoesNotMatch,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }


                #region Method Logic - GetLatestNews
                // The inner try only adds ValidationException handling. Other exceptions from the
                // business call or the table building pass through to the outer handlers.
                try
                {
                    /**************************************************
	                 * GET NEWS DATA
	                 **************************************************/

                    NewsArticle newsArticle = null;
                    // A null result is allowed: the row insert below is skipped, and the caller
                    // still receives the table schema with no rows rather than a fault.
                    newsArticle = NewsBusiness.GetLatestNews();

                    /**************************************************
	                 * CREATE NEWS TABLE & DATA SET
	                 **************************************************/

                    DataRow drRow = null;
                    DataColumn dcColumn = null;
                    DataTable dtNews = null;
                    DataSet dsData = null;

                    // The table and data set are created inside this try so the finally block
                    // covers them even when a later column or row step throws.
                    try
                    {
                        dtNews = new DataTable("NewsTable");
                        dsData = new DataSet();

                        // set both datatables locale to InvariantCulture
                        dtNews.Locale = CultureInfo.InvariantCulture;
                        // Setting Locale on both keeps the table and its data set on the same
                        // invariant culture. Sorting, filtering and string comparisons on the data
                        // then do not depend on the server's current culture.
                        dsData.Locale = CultureInfo.InvariantCulture;

                        // NewsId
                        dcColumn = new DataColumn("NewsId",
                                     System.Type.GetType("System.Int32"));
                        // Column names, order and types form the shape callers read: nine columns
                        // in the order added here.
                        dtNews.Columns.Add(dcColumn);

                        // NewsTitle
                        dcColumn = new DataColumn("NewsTitle",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsText
                        dcColumn = new DataColumn("NewsText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsRSSText
                        dcColumn = new DataColumn("NewsRSSText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsDate
                        dcColumn = new DataColumn("NewsDate",
                                    System.Type.GetType("System.String"));
                        // NewsDate is a string column because the value is formatted by DateFormat
                        // when the row is filled, so the returned value is that text and not a
                        // DateTime.
                        dtNews.Columns.Add(dcColumn);

                        // NewsLink
                        dcColumn = new DataColumn("NewsLink",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // Active
                        dcColumn = new DataColumn("Active",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // Secured
                        dcColumn = new DataColumn("Secured",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsCategory
                        dcColumn = new DataColumn("NewsCategory",
                                     System.Type.GetType("System.Int32"));
                        // This is an Int32 column; the category value is converted to match it
                        // when the row is filled.
                        dtNews.Columns.Add(dcColumn);

                        // The table has to be in the data set, since callers receive only the
                        // DataSet.
                        dsData.Tables.Add(dtNews);
                        // AcceptChanges here, and again after the insert, leaves every row in the
                        // Unchanged state, so the returned data carries no pending additions.
                        dsData.AcceptChanges();

                        /**************************************************
	                     * INSERT DATA TO TABLE
	                     **************************************************/
                        if (newsArticle != null)
                        {
                            // NewRow only creates a row matching the schema; it does not join the
                            // table until Rows.Add runs.
                            drRow = dtNews.NewRow();
                            drRow["NewsId"] = newsArticle.NewsId;
                            drRow["NewsTitle"] = newsArticle.NewsTitle;
                            drRow["NewsText"] = newsArticle.NewsText;
                            drRow["NewsRSSText"] = newsArticle.NewsRSSText;
                            // The date is turned into text here, matching the string type of the
                            // NewsDate column.
                            drRow["NewsDate"] = DateFormat.ConvertDateTimeToStandardFormat(
                                                      newsArticle.NewsDate);
                            drRow["NewsLink"] = newsArticle.NewsLink;
                            drRow["Active"] = newsArticle.Active;
                            drRow["Secured"] = newsArticle.Secured;
                            // Convert.ToInt32 with the invariant culture turns the category into
                            // the integer the column expects. A value that cannot be converted
                            // throws, and the outer catch turns that into an UnknownException
                            // server fault.
                            drRow["NewsCategory"] = Convert.ToInt32(
                                                        newsArticle.NewsCategory,
                                                        CultureInfo.InvariantCulture);

                            // add row to table
                            dtNews.Rows.Add(drRow);
                        }

                        // This commits the single added row, or nothing when there was no article,
                        // so the row state is Unchanged either way.
                        dsData.AcceptChanges();

                        return dsData;
                    }
                    finally
                    {
                        if (dcColumn != null)
                        {
                            dcColumn.Dispose();
                        }
                        if (dtNews != null)
                        {
                            dtNews.Dispose();
                        }
                        if (dsData != null)
                        {
                            dsData.Dispose();
                        }
                    }
                }
                // VALIDATION EXCEPTION
                catch (ValidationException validationEx)
                {
                    // Validation failures count as the caller's error. The exception message
                    // becomes the fault message, with the GeneralValidationException number and
                    // the Client fault code.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        validationEx.Message,
                        (long)WebServiceErrorNumbers.GeneralValidationException,  new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }
                #endregion
            }
            catch (SoapException)
            {
                // The bare throw keeps the guard and validation faults exactly as built. This
                // clause must stay ahead of catch (Exception), which would otherwise rewrap them
                // as unknown server errors.
                throw;
            }
            catch (Exception ex)
            {
                // Anything else is reported as a Server fault with the UnknownException number.
                // Unlike the other faults, the error source here is the exception's Source rather
                // than the method name.
                throw WebServiceErrors.RaiseException(
                    new StackFrame().GetMethod().Name,
                    WebResources.WelvoMexWebService_WebServiceNameSpace,
                    ex.Message,
                    (long)WebServiceErrorNumbers.UnknownException, ex.Source,
                    FaultCode.Server);
            }
        }


        /// <summary>
        /// This web method runs on web apps and will return a list of the previous
        /// active news articles if any exist.
        /// </summary>
        /// <param name="validationKey">The validation key to verify the request is valid.</param>
        /// <returns>A dataset of the previous news.</returns>
        /// <exception cref="SoapException">A SOAP faultcode indicating what exception occured.</exception>
        [WebMethod]
        public DataSet GetPreviousNews(string validationKey)
        {
            // This uses the same guard order, table shape and fault handling as GetLatestNews;
            // only the data fetch and the row loop differ.
            try
            {
                /**************************************************
				 * WEB CONFIG VALUES
				 * Verify the web app is configured to use the web services.       
				 **************************************************/
                if (!WebAppConfig.UseWebService)
                {
                    // Disabled web services are a Server fault and are checked before the key, as
                    // in GetLatestNews.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_WebServicesNotEnabled,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Server);
                }

                // verify the request validation key is correct.
                if (validationKey != WebAppConfig.ValidationKey)
                {
                    // An exact-match key check; a mismatch becomes a Client fault with the
                    // GeneralValidationException number.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_ValidationKeyDoesNotMatch,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }


                #region Method Logic - GetPreviousNews
                try
                {
                    /**************************************************
	                 * GET NEWS DATA
	                 **************************************************/

                    IList<NewsArticle> newsArticles = null;
                    // This returns a list. A null list and an empty list both give a table with
                    // the schema and no rows.
                    newsArticles = NewsBusiness.GetPreviousNews();

                    /**************************************************
	                 * CREATE NEWS TABLE & DATA SET
	                 **************************************************/

                    DataRow drRow = null;
                    DataColumn dcColumn = null;
                    DataTable dtNews = null;
                    DataSet dsData = null;

                    try
                    {
                        dtNews = new DataTable("NewsTable");
                        dsData = new DataSet();

                        // set both datatables locale to InvariantCulture
                        dtNews.Locale = CultureInfo.InvariantCulture;
                        // The invariant locale on both objects keeps comparisons on the returned
                        // rows culture-independent.
                        dsData.Locale = CultureInfo.InvariantCulture;

                        // NewsId
                        dcColumn = new DataColumn("NewsId",
                                     System.Type.GetType("System.Int32"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsTitle
                        dcColumn = new DataColumn("NewsTitle",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsText
                        dcColumn = new DataColumn("NewsText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsRSSText
                        dcColumn = new DataColumn("NewsRSSText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsDate
                        dcColumn = new DataColumn("NewsDate",
                                    System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsLink
                        dcColumn = new DataColumn("NewsLink",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // Active
                        dcColumn = new DataColumn("Active",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // Secured
                        dcColumn = new DataColumn("Secured",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsCategory
                        dcColumn = new DataColumn("NewsCategory",
                                     System.Type.GetType("System.Int32"));
                        dtNews.Columns.Add(dcColumn);

                        dsData.Tables.Add(dtNews);
                        // This clears row state before any rows exist; the second AcceptChanges
                        // below commits the loop's rows.
                        dsData.AcceptChanges();

                        /**************************************************
	                     * INSERT DATA TO NEWS TABLE
	                     **************************************************/
                        if (newsArticles != null)
                        {
                            // The loop adds one row per article, in the order the list enumerates
                            // them; for example, three articles give three rows.
                            foreach (NewsArticle newsArticle in newsArticles)
                            {
                                drRow = dtNews.NewRow();
                                drRow["NewsId"] = newsArticle.NewsId;
                                drRow["NewsTitle"] = newsArticle.NewsTitle;
                                drRow["NewsText"] = newsArticle.NewsText;
                                drRow["NewsRSSText"] = newsArticle.NewsRSSText;
                                // Each date is preformatted as text for the string NewsDate
                                // column.
                                drRow["NewsDate"] = DateFormat.ConvertDateTimeToStandardFormat(
                                                          newsArticle.NewsDate);
                                drRow["NewsLink"] = newsArticle.NewsLink;
                                drRow["Active"] = newsArticle.Active;
                                drRow["Secured"] = newsArticle.Secured;
                                // Each category is converted to Int32 with the invariant culture.
                                // A failure on any article aborts the whole call with a server
                                // fault, so no partial table is returned.
                                drRow["NewsCategory"] = Convert.ToInt32(
                                                        newsArticle.NewsCategory,
                                                            CultureInfo.InvariantCulture);

                                // add row to table
                                dtNews.Rows.Add(drRow);
                            }
                        }

                        // This marks every added row Unchanged, so a list of three articles comes
                        // back as three committed rows.
                        dsData.AcceptChanges();

                        return dsData;
                    }
                    finally
                    {
                        if (dcColumn != null)
                        {
                            dcColumn.Dispose();
                        }
                        if (dtNews != null)
                        {
                            dtNews.Dispose();
                        }
                        if (dsData != null)
                        {
                            dsData.Dispose();
                        }
                    }
                }
                // VALIDATION EXCEPTION
                catch (ValidationException validationEx)
                {
                    // A ValidationException from the business layer becomes a Client fault
                    // carrying its own message.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        validationEx.Message,
                        (long)WebServiceErrorNumbers.GeneralValidationException,  new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }
                #endregion
            }
            catch (SoapException)
            {
                // This passes the guard and validation faults through untouched; it must precede
                // the general catch.
                throw;
            }
            catch (Exception ex)
            {
                // Unexpected errors become a Server fault with the UnknownException number, and
                // the exception's Source is used as the error source.
                throw WebServiceErrors.RaiseException(
                    new StackFrame().GetMethod().Name,
                    WebResources.WelvoMexWebService_WebServiceNameSpace,
                    ex.Message,
                    (long)WebServiceErrorNumbers.UnknownException, ex.Source,
                    FaultCode.Server);
            }
        }


        /// <summary>
        /// This web method runs on web apps and will return a news article based on
        /// supplied id.
        /// </summary>
        /// <param name="validationKey">The validation key to verify the request is valid.</param>
        /// <param name="newsId">The id of the news article.</param>
        /// <returns>A dataset of the news article.</returns>
        /// <exception cref="SoapException">A SOAP faultcode indicating what exception occured.</exception>
        [WebMethod]
        public DataSet GetNewsArticle(string validationKey, long newsId)
        {
            // This follows the same guard, build and fault pattern as GetLatestNews, with newsId
            // selecting the article.
            try
            {
                /**************************************************
				 * WEB CONFIG VALUES
				 * Verify the web app is configured to use the web services.       
				 **************************************************/
                if (!WebAppConfig.UseWebService)
                {
                    // The disabled-service check runs before the key check and before newsId is
                    // used at all.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_WebServicesNotEnabled,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Server);
                }

                // verify the request validation key is correct.
                if (validationKey != WebAppConfig.ValidationKey)
                {
                    // The key check also runs before newsId is used, so a wrong key never reaches
                    // the lookup.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        WebResources.WelvoMexWebService_ValidationKeyDoesNotMatch,
                        (long)WebServiceErrorNumbers.GeneralValidationException,
                        new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }


                #region Method Logic - GetNewsArticle
                try
                {
                    /**************************************************
	                 * GET NEWS DATA
	                 **************************************************/

                    NewsArticle newsArticle = null;
                    // newsId goes straight to NewsBusiness. When the lookup returns null, the
                    // result holds an empty table instead of a not-found fault.
                    newsArticle = NewsBusiness.GetNewsArticle(newsId);

                    /**************************************************
	                 * CREATE NEWS TABLE & DATA SET
	                 **************************************************/
                    
                    DataRow drRow = null;
                    DataColumn dcColumn = null;
                    DataTable dtNews = null;
                    DataSet dsData = null;
                    
                    try
                    {
                        dtNews = new DataTable("NewsTable");
                        dsData = new DataSet();

                        // set both datatables locale to InvariantCulture
                        dtNews.Locale = CultureInfo.InvariantCulture;
                        // The invariant locale on both the table and the data set keeps
                        // comparisons independent of the server's culture.
                        dsData.Locale = CultureInfo.InvariantCulture;

                        // NewsId
                        dcColumn = new DataColumn("NewsId",
                                     System.Type.GetType("System.Int32"));
                        dtNews.Columns.Add(dcColumn);
                        
                        // NewsTitle
                        dcColumn = new DataColumn("NewsTitle",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsText
                        dcColumn = new DataColumn("NewsText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsRSSText
                        dcColumn = new DataColumn("NewsRSSText",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsDate
                        dcColumn = new DataColumn("NewsDate",
                                    System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsLink
                        dcColumn = new DataColumn("NewsLink",
                                     System.Type.GetType("System.String"));
                        dtNews.Columns.Add(dcColumn);

                        // Active
                        dcColumn = new DataColumn("Active",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // Secured
                        dcColumn = new DataColumn("Secured",
                                     System.Type.GetType("System.Boolean"));
                        dtNews.Columns.Add(dcColumn);

                        // NewsCategory
                        dcColumn = new DataColumn("NewsCategory",
                                     System.Type.GetType("System.Int32"));
                        dtNews.Columns.Add(dcColumn);

                        dsData.Tables.Add(dtNews);
                        // This commits the empty schema before the optional row is added.
                        dsData.AcceptChanges();

                        /**************************************************
	                     * INSERT DATA TO TABLE
	                     **************************************************/
                        if (newsArticle != null)
                        {
                            // At most one row is added here, so the returned table has either zero
                            // rows or one.
                            drRow = dtNews.NewRow();
                            drRow["NewsId"] = newsArticle.NewsId;
                            drRow["NewsTitle"] = newsArticle.NewsTitle;
                            drRow["NewsText"] = newsArticle.NewsText;
                            drRow["NewsRSSText"] = newsArticle.NewsRSSText;
                            drRow["NewsDate"] = DateFormat.ConvertDateTimeToStandardFormat(
                                                      newsArticle.NewsDate);
                            drRow["NewsLink"] = newsArticle.NewsLink;
                            drRow["Active"] = newsArticle.Active;
                            drRow["Secured"] = newsArticle.Secured;
                            // A category that cannot be converted to Int32 throws and is reported
                            // as an UnknownException server fault.
                            drRow["NewsCategory"] = Convert.ToInt32(
                                                        newsArticle.NewsCategory,
                                                        CultureInfo.InvariantCulture);

                            // add row to table
                            dtNews.Rows.Add(drRow);
                        }
                        
                        // This commits the optional row so it is returned in the Unchanged state.
                        dsData.AcceptChanges();

                        return dsData;
                    }
                    finally
                    {
                        if (dcColumn != null)
                        {
                            dcColumn.Dispose();
                        }
                        if (dtNews != null)
                        {
                            dtNews.Dispose();
                        }
                        if (dsData != null)
                        {
                            dsData.Dispose();
                        }
                    }
                }
                // VALIDATION EXCEPTION
                catch (ValidationException validationEx)
                {
                    // Validation errors from the lookup, for example on newsId, surface as a
                    // Client fault with their original message.
                    throw WebServiceErrors.RaiseException(
                        new StackFrame().GetMethod().Name,
                        WebResources.WelvoMexWebService_WebServiceNameSpace,
                        validationEx.Message,
                        (long)WebServiceErrorNumbers.GeneralValidationException,  new StackFrame().GetMethod().Name,
                        FaultCode.Client);
                }
                #endregion
            }
            catch (SoapException)
            {
                // This rethrows the faults built above without change; it must stay ahead of catch
                // (Exception).
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure becomes a Server fault with the UnknownException number, with
                // the exception's Source as the error source.
                throw WebServiceErrors.RaiseException(
                    new StackFrame().GetMethod().Name,
                    WebResources.WelvoMexWebService_WebServiceNameSpace,
                    ex.Message,
                    (long)WebServiceErrorNumbers.UnknownException, ex.Source,
                    FaultCode.Server);
            }
        }
        #endregion
    }
}
