/*
 * Moves news records between the NewsArticle model and SQL Server stored procedures, with all
 * database work going through SqlServerHelper. The insert, update and delete methods check their
 * arguments first and return 0 without opening a connection if any check fails. Otherwise they
 * build a fixed-size array of named input parameters, open a connection from
 * SqlServerHelper.ConnectionString and return whatever ExecuteNonQuery reports. The read methods
 * run one procedure and map each row into a NewsArticle column by column; the single-article
 * readers return null when no row comes back. The TimeModified column travels as a string: reads
 * turn its bytes into text with ConvertByteArrayToString, and update and delete turn that text
 * back into bytes, so callers must pass along the string they got from an earlier read.
 */
namespace WelvoMex.Web.DataLayer
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using WelvoMex.SharedLibrary.Enumerations;
    using WelvoMex.Web.DataAccess;
    using WelvoMex.Web.Models;

    #endregion

    /// <summary>
    /// Manages the data access for news
    /// </summary>
    public sealed class NewsData
    {
        #region Constants

        #region Stored Procedures

        /// <summary>
        /// Each name is sent with CommandType.StoredProcedure, so it must match the procedure name
        /// in the database exactly; a mismatch fails only at run time when the command executes.
        /// </summary>
        private const string ProcedureGetLatestNews = "GetLatestNews";
        private const string ProcedureGetPublicRSSNews = "GetPublicRSSNews";
        private const string ProcedureGetRSSNews = "GetRSSNews";
        private const string ProcedureGetAllNews = "GetAllNews";
        private const string ProcedureGetPreviousNews = "GetPreviousNews";
        private const string ProcedureGetNewsArticle = "GetNewsArticle";
        private const string ProcedureInsertNews = "InsertNews";
        private const string ProcedureDeleteNews = "DeleteNews";
        private const string ProcedureUpdateNews = "UpdateNews";

        #endregion

        #region Parameters

        /// <summary>
        /// Parameter names include the @ prefix and must match the declarations in the procedures;
        /// update and delete share the id and timestamp names with insert's field names.
        /// </summary>
        private const string ParameterNewsIdIn = "@newsId_in";
        private const string ParameterNewsTitleIn = "@newsTitle_in";
        private const string ParameterNewsTextIn = "@newsText_in";
        private const string ParameterNewsRSSTextIn = "@newsRSSText_in";
        private const string ParameterNewsDateIn = "@newsDate_in";
        private const string ParameterNewsLinkIn = "@newsLink_in";
        private const string ParameterActiveIn = "@active_in";
        private const string ParameterSecuredIn = "@secured_in";
        private const string ParameterNewsCategoryIdIn = "@newsCategoryId_in";
        private const string ParameterTimeModifiedIn = "@timeModified_in";

        #endregion

        #region Columns

        /// <summary>
        /// Rows are read through the reader's string indexer, so a procedure that does not return
        /// one of these columns makes SqlDataReader throw IndexOutOfRangeException during mapping,
        /// not when the query runs.
        /// </summary>
        private const string ColumnNewsId = "NewsId";
        private const string ColumnNewsTitle = "NewsTitle";
        private const string ColumnNewsText = "NewsText";
        private const string ColumnNewsRSSText = "NewsRSSText";
        private const string ColumnNewsDate = "NewsDate";
        private const string ColumnNewsLink = "NewsLink";
        private const string ColumnActive = "Active";
        private const string ColumnSecured = "Secured";
        private const string ColumnNewsCategoryId = "NewsCategoryId";
        private const string ColumnTimeModified = "TimeModified";

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the NewsData class from being created.
        /// </summary>
        private NewsData()
        {
        }

        #endregion

        #region Methods

        #region Static Methods

        #region Data Manipulation

        /// <summary>
        /// Inserts news in to storage
        /// </summary>
        /// <param name="newsTitle">Title of the news</param>
        /// <param name="newsText">Normal news text</param>
        /// <param name="newsRSSText">RSS news text</param>
        /// <param name="newsDate">Newly date to assign to news</param>
        /// <param name="newsLink">Link to news</param>
        /// <param name="active">The active flag of the news to insert</param>
        /// <param name="secured">The secured flag of the news to insert</param>
        /// <param name="newsCategory">The category of the news to assign to</param>
        /// <returns>Indication of success of insert operation</returns>
        public static int InsertNews(string newsTitle, string newsText, string newsRSSText, DateTime? newsDate, string newsLink, bool active, bool secured, NewsCategory newsCategory)
        {
            // Validation
            int returnValue = 0;
            // Each failed check returns 0 at once, before any parameter or connection is created;
            // no exception is raised for bad input.
            if (string.IsNullOrEmpty(newsTitle))
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(newsText))
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(newsRSSText))
            {
                return returnValue;
            }

            // A null date is rejected here, so the boxed nullable assigned to the date parameter
            // below always carries a real DateTime.
            if (newsDate.HasValue == false)
            {
                return returnValue;
            }

            // NewsCategory.None is refused, so only a concrete category id is ever written.
            if (newsCategory == NewsCategory.None)
            {
                return returnValue;
            }

            // End Validation
            SqlParameter[] parameters = new SqlParameter[8];

            // The index advances by one before each block; the array length of 8 must equal the
            // number of blocks, so adding a parameter means enlarging the array as well, or the
            // extra assignment throws IndexOutOfRangeException.
            int iterator = 0;

            iterator = 0;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsTitleIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsTitle;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsTextIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsText;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsRSSTextIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsRSSText;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsDateIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.DateTime;
            // Boxing a DateTime? that has a value yields a plain boxed DateTime, which the
            // DateTime parameter accepts.
            parameters[iterator].Value = newsDate;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsLinkIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            // newsLink is the only string argument not validated above, so it can reach the
            // procedure null or empty.
            parameters[iterator].Value = newsLink;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterActiveIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Bit;
            // The flag goes through SqlServerHelper.ConvertBoolean before being sent as a bit.
            parameters[iterator].Value = SqlServerHelper.ConvertBoolean(active);

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterSecuredIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Bit;
            parameters[iterator].Value = SqlServerHelper.ConvertBoolean(secured);

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsCategoryIdIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Int;
            // The enum is sent under SqlDbType.Int, so the procedure gets its underlying integer;
            // the read methods cast NewsCategoryId back with (NewsCategory)Convert.ToInt32,
            // keeping the two directions symmetric.
            parameters[iterator].Value = newsCategory;

            // The outer catch only rethrows, so any failure from opening the connection or running
            // the procedure reaches the caller unchanged, after the inner finally has run.
            try
            {
                // Declared outside the inner try so the finally block can see it; it stays null if
                // the SqlConnection constructor throws.
                SqlConnection connection = null;

                try 
                {
                    connection = new SqlConnection(SqlServerHelper.ConnectionString);
                    connection.Open();

                    // The helper's result is passed back as is; callers get the same 0 from a
                    // rejected argument, so a 0 alone does not show whether the database was
                    // reached.
                    returnValue = SqlServerHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, ProcedureInsertNews, parameters);
                }
                finally
                {
                    // The null test covers a failure inside the SqlConnection constructor, where
                    // there is nothing to close; in every other case the connection is closed
                    // whether the procedure succeeded or threw.
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch
            {
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Updates newsfeed items in storage
        /// </summary>
        /// <param name="newsId">Id of news</param>
        /// <param name="newsTitle">Title of the news</param>
        /// <param name="newsText">Normal news text</param>
        /// <param name="newsRSSText">RSS news text</param>
        /// <param name="newsDate">Newly date to assign to news</param>
        /// <param name="newsLink">Link to news</param>
        /// <param name="active">The active flag of the news to insert</param>
        /// <param name="secured">The secured flag of the news to insert</param>
        /// <param name="newsCategory">The category of the news to assign to</param>
        /// <param name="timeModified">Timestamp of row</param>
        /// <returns>Indicator of the success of the operation</returns>
        public static int UpdateNews(long newsId, string newsTitle, string newsText, string newsRSSText, DateTime? newsDate, string newsLink, bool active, bool secured, NewsCategory newsCategory, string timeModified)
        {
            // Validation
            int returnValue = 0;
            // Ids of zero or below are refused without a database call; the checks run in a
            // different order than in InsertNews, but each one stands alone, so the order does not
            // change the result.
            if (newsId <= 0)
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(newsTitle))
            {
                return returnValue;
            }

            if (newsCategory == NewsCategory.None)
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(newsText))
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(newsRSSText))
            {
                return returnValue;
            }

            if (newsDate.HasValue == false)
            {
                return returnValue;
            }

            // An empty row-version string is refused, because it has to be turned back into bytes
            // for the timestamp parameter below.
            if (string.IsNullOrEmpty(timeModified))
            {
                return returnValue;
            }

            // End Validation
            SqlParameter[] parameters = new SqlParameter[10];

            // Ten slots, one per block below, in the same index-then-fill pattern as InsertNews,
            // with the id first and the timestamp last.
            int iterator = 0;

            iterator = 0;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsIdIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Int;
            // The long id is assigned to a parameter declared as SqlDbType.Int.
            parameters[iterator].Value = newsId;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsTitleIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsTitle;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsTextIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsText;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsRSSTextIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsRSSText;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsDateIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.DateTime;
            parameters[iterator].Value = newsDate;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsLinkIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.VarChar;
            parameters[iterator].Value = newsLink;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterActiveIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Bit;
            parameters[iterator].Value = SqlServerHelper.ConvertBoolean(active);

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterSecuredIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Bit;
            parameters[iterator].Value = SqlServerHelper.ConvertBoolean(secured);

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsCategoryIdIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Int;
            parameters[iterator].Value = newsCategory;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterTimeModifiedIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Timestamp;
            // The string is turned back into the raw bytes of the timestamp column; it has to be
            // the exact text ConvertByteArrayToString produced when the article was read, or the
            // procedure receives a different value.
            parameters[iterator].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                SqlConnection connection = null;

                try
                {
                    connection = new SqlConnection(SqlServerHelper.ConnectionString);
                    connection.Open();

                    // Same connection handling as InsertNews: open, run the update procedure,
                    // close in finally, rethrow any error.
                    returnValue = SqlServerHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, ProcedureUpdateNews, parameters);
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch
            {
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Deletes news from storage
        /// </summary>
        /// <param name="newsId">Id of news</param>
        /// <param name="timeModified">Timestamp of row</param>
        /// <returns>Indicator of the success of the operation</returns>
        public static int DeleteNews(long newsId, string timeModified)
        {
            // Validation
            int returnValue = 0;
            // Deleting needs only the id and the row-version string, and both go through the same
            // checks as in UpdateNews.
            if (newsId <= 0)
            {
                return returnValue;
            }

            if (string.IsNullOrEmpty(timeModified))
            {
                return returnValue;
            }

            // End Validation
            SqlParameter[] parameters = new SqlParameter[2];

            int iterator = 0;

            iterator = 0;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsIdIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Int;
            parameters[iterator].Value = newsId;

            iterator++;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterTimeModifiedIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Timestamp;
            // The timestamp is converted the same way as in UpdateNews, so the delete procedure
            // receives the same bytes the row had when it was read.
            parameters[iterator].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                SqlConnection connection = null;

                try
                {
                    connection = new SqlConnection(SqlServerHelper.ConnectionString);
                    connection.Open();

                    // The helper's result is returned unchanged, and the finally block closes the
                    // connection even if the procedure throws.
                    returnValue = SqlServerHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, ProcedureDeleteNews, parameters);
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch
            {
                throw;
            }

            return returnValue;
        }

        #endregion

        #region Data Retrieval

        /// <summary>
        /// Gets the latest news from store
        /// </summary>
        /// <returns>Object containing the news</returns>
        public static NewsArticle GetLatestNews()
        {
            // The using blocks dispose the reader and then the connection even when the method
            // returns from inside them, so the early return below leaks neither.
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetLatestNews))
                {
                    // Only the first row is mapped; any further rows the procedure returns are
                    // ignored.
                    if (reader.Read())
                    {
                        // Text columns use ToString, so a NULL there becomes an empty string,
                        // because DBNull.ToString returns String.Empty; the NewsDate and
                        // TimeModified casts, however, need real values, and a NULL in either
                        // makes the cast throw InvalidCastException.
                        return new NewsArticle(
                            Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                    }
                }
            }

            // Reached only when the procedure returns no rows, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Gets list of all news which are public or private
        /// </summary>
        /// <returns>List of newsfeed items</returns>
        public static IList<NewsArticle> GetRSSNews()
        {
            // The list is created before the query, so callers get an empty list, never null, when
            // there are no rows.
            List<NewsArticle> returnValue = new List<NewsArticle>();

            // A single variable is reused for each row; each pass assigns a new NewsArticle, so
            // the items in the list stay separate.
            NewsArticle newNews;
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetRSSNews))
                {
                    // Rows are added in the order the procedure returns them; no sorting or
                    // filtering happens here.
                    while (reader.Read())
                    {
                        // Same column mapping as GetLatestNews, so the same rule holds: NULL text
                        // gives an empty string, and NULL NewsDate or TimeModified throws.
                        newNews = new NewsArticle(Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));

                        // Each mapped article is appended before the next Read, so if mapping a
                        // later row throws, the whole call fails and no partial list is returned.
                        returnValue.Add(newNews);
                    }
                }
            }

            // The list is returned through IList, so callers can still add to or remove from it.
            return returnValue;
        }

        /// <summary>
        /// Gets all news that has been set to public
        /// </summary>
        /// <returns>List of newsfeed items</returns>
        public static IList<NewsArticle> GetPublicRSSNews()
        {
            // Starts empty, so an empty result set gives an empty list.
            List<NewsArticle> returnValue = new List<NewsArticle>();

            NewsArticle newNews;
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                // Which rows count as public is decided entirely by the procedure; this method
                // applies no filter of its own.
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetPublicRSSNews))
                {
                    while (reader.Read())
                    {
                        // Mapping is identical to the other readers, so a change to the column set
                        // has to be repeated in every copy of this constructor call.
                        newNews = new NewsArticle(
                            Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));

                        // Appended in the order the procedure returns them.
                        returnValue.Add(newNews);
                    }
                }
            }

            // Never null; an empty list means the procedure returned no rows.
            return returnValue;
        }

        /// <summary>
        /// Gets all the news that has been set to public or private
        /// </summary>
        /// <returns>List of newsfeed items</returns>
        public static IList<NewsArticle> GetAllNews()
        {
            // Starts empty, so a query with no rows returns an empty list.
            List<NewsArticle> returnValue = new List<NewsArticle>();

            NewsArticle newNews;
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                // Runs without parameters; the selection of rows belongs to the procedure.
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetAllNews))
                {
                    while (reader.Read())
                    {
                        // Same per-row mapping as the other list readers, including the casts that
                        // need NewsDate and TimeModified to be non-NULL.
                        newNews = new NewsArticle(
                            Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));

                        // Rows keep the order the procedure returns them in.
                        returnValue.Add(newNews);
                    }
                }
            }

            // Never null; an empty list means no rows.
            return returnValue;
        }

        /// <summary>
        /// Gets the previous news from store
        /// </summary>
        /// <returns>List of newsfeed items</returns>
        public static IList<NewsArticle> GetPreviousNews()
        {
            // Starts empty, so an empty result set gives an empty list.
            List<NewsArticle> returnValue = new List<NewsArticle>();

            NewsArticle newNews;
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                // Which articles count as previous is decided by the procedure; no date or count
                // is passed from here.
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetPreviousNews))
                {
                    while (reader.Read())
                    {
                        // Same column mapping as the other readers.
                        newNews = new NewsArticle(
                            Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));

                        // Rows are added in the order the procedure returns them.
                        returnValue.Add(newNews);
                    }
                }
            }

            // Never null; an empty list means no rows.
            return returnValue;
        }

        /// <summary>
        /// Gets a news article from store
        /// </summary>
        /// <param name="newsId">Id of the item to get</param>
        /// <returns>News object</returns>
        public static NewsArticle GetNewsArticle(long newsId)
        {
            // Validation
            if (newsId <= 0)
            {
                // An id of zero or below returns null without a query, the same result as an id
                // with no matching row, so callers cannot tell the two apart.
                return null;
            }

            // End Validation
            SqlParameter[] parameters = new SqlParameter[1];

            // One slot for the id, filled the same way as in the write methods.
            int iterator = 0;

            iterator = 0;
            parameters[iterator] = new SqlParameter();
            parameters[iterator].ParameterName = ParameterNewsIdIn;
            parameters[iterator].Direction = ParameterDirection.Input;
            parameters[iterator].SqlDbType = SqlDbType.Int;
            // The long id is sent under SqlDbType.Int, as in UpdateNews and DeleteNews.
            parameters[iterator].Value = newsId;

            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                // This is the only reader that passes parameters to ExecuteReader.
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure, ProcedureGetNewsArticle, parameters))
                {
                    // At most one row is used; if the procedure returned more, only the first
                    // would be mapped.
                    if (reader.Read())
                    {
                        // Mapping matches GetLatestNews, so the returned article carries the
                        // TimeModified string that UpdateNews and DeleteNews later expect.
                        return new NewsArticle(
                            Convert.ToInt64(reader[ColumnNewsId], CultureInfo.CurrentCulture), 
                            reader[ColumnNewsTitle].ToString(), 
                            reader[ColumnNewsText].ToString(), 
                            reader[ColumnNewsRSSText].ToString(), 
                            (DateTime?)reader[ColumnNewsDate], 
                            reader[ColumnNewsLink].ToString(), 
                            Convert.ToBoolean(reader[ColumnActive], CultureInfo.InvariantCulture), 
                            Convert.ToBoolean(reader[ColumnSecured], CultureInfo.InvariantCulture), 
                            (NewsCategory)Convert.ToInt32(reader[ColumnNewsCategoryId], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                    }
                }
            }

            // Reached when no row matches the id.
            return null;
        }

        #endregion

        #endregion

        #endregion
    }
}
