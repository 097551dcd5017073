namespace WelvoMex.Web.DataAccess
{
    #region Namespaces

    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;

    #endregion

    /// <summary>
    /// Runs stored procedures on SQL Server through ADO.NET and converts values for them.
    /// </summary>
    public sealed class SqlServerHelper
    {
        #region Constants

        private const string ConnectionStringName = "WelvoMexConnectionString";

        #endregion

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the SqlServerHelper class from being created.
        /// </summary>
        private SqlServerHelper()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The connection string named WelvoMexConnectionString in the configuration.
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString; }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Runs a command on an open connection and returns the number of rows it affected.
        /// </summary>
        /// <param name="connection">Open connection</param>
        /// <param name="commandType">Type of the command</param>
        /// <param name="commandText">Procedure name or SQL text</param>
        /// <param name="parameters">Parameters of the command</param>
        /// <returns>Rows affected</returns>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (SqlCommand command = CreateCommand(connection, commandType, commandText, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a command on an open connection and returns the reader of its results.
        /// </summary>
        /// <param name="connection">Open connection</param>
        /// <param name="commandType">Type of the command</param>
        /// <param name="commandText">Procedure name or SQL text</param>
        /// <param name="parameters">Parameters of the command</param>
        /// <returns>Reader of the results</returns>
        public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (SqlCommand command = CreateCommand(connection, commandType, commandText, parameters))
            {
                return command.ExecuteReader();
            }
        }

        /// <summary>
        /// Gives the value that a Bit parameter takes for a flag.
        /// </summary>
        /// <param name="value">The flag</param>
        /// <returns>1 for true, 0 for false</returns>
        public static int ConvertBoolean(bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// Turns a row version into a string that can travel through a page.
        /// </summary>
        /// <param name="value">Row version bytes</param>
        /// <returns>The bytes in base 64</returns>
        public static string ConvertByteArrayToString(byte[] value)
        {
            return Convert.ToBase64String(value);
        }

        /// <summary>
        /// Turns a string from ConvertByteArrayToString back into the row version bytes.
        /// </summary>
        /// <param name="value">The bytes in base 64</param>
        /// <returns>Row version bytes</returns>
        public static byte[] ConvertStringToByteArray(string value)
        {
            return Convert.FromBase64String(value);
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }

        #endregion
    }
}
