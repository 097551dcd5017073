using System;
using System.Globalization;

namespace WelvoMex.SharedLibrary
{
   /// <summary>
   /// This class is used to format dates
   /// </summary>
   public sealed class DateFormat
   {
      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private DateFormat()
      {

      }

      /// <summary>
      /// This method is used to convert a DateTime variable to RSS date time format
      /// example = "Fri, 1 Jan 2010 10:00:00 GMT".
      /// </summary>
      /// <param name="dateInput">dateInput</param>
      /// <returns>string</returns>
      public static string ConvertDateTimeToRSSFormat(DateTime? dateInput)
      {
         string dateString = string.Empty;

         if (dateInput.HasValue)
         {
            //Adds the date time in the human readable format.
            dateString = dateInput.Value.ToString("r", CultureInfo.InvariantCulture);
         }

         return dateString;
      }

      /// <summary>
      /// This method is used to convert a DateTime variable to standard date 
      /// time format: for example: November 8, 2007
      /// </summary>
      /// <param name="dateInput">dateInput</param>
      /// <returns>string</returns>
      public static string ConvertDateToStandardFormat(DateTime? dateInput)
      {
         string dateString = string.Empty;

         if (dateInput.HasValue)
         {
            //Adds the date time in the human readable format.
            dateString = dateInput.Value.ToString("MMMM d, yyyy", CultureInfo.InvariantCulture);
         }

         return dateString;
      }

      /// <summary>
      /// This method is used to convert a DateTime variable to standard date 
      /// time format: for example: November 8, 2007 7:43 PM
      /// </summary>
      /// <param name="dateInput">dateInput</param>
      /// <returns>string</returns>
      public static string ConvertDateTimeToStandardFormat(DateTime? dateInput)
      {
         string dateString = string.Empty;

         if (dateInput.HasValue)
         {
            //Adds the date time in the human readable format.
            dateString = dateInput.Value.ToString("MMMM d, yyyy h:mm tt", CultureInfo.InvariantCulture);
         }

         return dateString;
      }

      /// <summary>
      /// This method is used to Get the format string used for the standard date format 
      /// time format: for example: November 8, 2007 7:43 PM
      /// </summary>
      /// <returns>string</returns>
      public static string GetStandardDateTimeFormat()
      {
         // The same pattern as ConvertDateTimeToStandardFormat, exposed so callers can parse or
         // format with identical text.
         return "MMMM d, yyyy h:mm tt";
      }

      /// <summary>
      /// This method is used to Get the format string used for the standard date format 
      /// time format: for example: November 8, 2007
      /// </summary>
      /// <returns>string</returns>
      public static string GetStandardDateFormat()
      {
         return "MMMM d, yyyy";
      }

      /// <summary>
      /// This method can be used to format the standard date format for jquery date pickers
      /// time format: for example: November 8, 2007
      /// </summary>
      /// <returns>CultureInfo</returns>
      public static CultureInfo GetStandardDateFormatCulture()
      {
         // A new CultureInfo is built on each call, so changing the returned object does not
         // affect other callers.
         CultureInfo standardDateFormat = new CultureInfo("en-US");
         standardDateFormat.DateTimeFormat.DateSeparator = "-";
         // ShortDatePattern has no separator character, so the dash set above does not appear in
         // "November 8, 2007".
         standardDateFormat.DateTimeFormat.ShortDatePattern = "MMMM d, yyyy";

         return standardDateFormat;
      }
   }
}
