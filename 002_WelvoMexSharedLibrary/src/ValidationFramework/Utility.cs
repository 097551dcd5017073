using System;

namespace WelvoMex.SharedLibrary.ValidationFramework
{
   /// <summary>
   /// General methods used by the validation framework
   /// </summary>
   public sealed class Utility
   {
      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private Utility()
      {

      }

      /// <summary>
      /// Checks whether the expression is a DateTime or a string that can be
      /// parsed as a DateTime.
      /// </summary>
      /// <param name="expression">expression</param>
      /// <returns>bool</returns>
      public static bool IsDate(object expression)
      {
         if (expression is DateTime)
         {
            // A boxed DateTime is never null here, because the "is" test already returned false
            // for null. Any boxed DateTime counts as a date.
            if (expression == null)
            {
               return false;
            }

            return true;
         }

         // Objects that are neither DateTime nor string give null here and return false below.
         string dateText = expression as string;

         if (string.IsNullOrEmpty(dateText))
         {
            return false;
         }

         DateTime parsedDate;
         // TryParse uses the current thread culture, so "8/11/2007" can be read differently on
         // en-US and en-GB servers.
         return DateTime.TryParse(dateText, out parsedDate);
      }

      /// <summary>
      /// Appends a new validation message to the existing validation message,
      /// separating the messages with a pipe character.
      /// </summary>
      /// <param name="newValidationMessage">newValidationMessage</param>
      /// <param name="validationMessage">validationMessage</param>
      /// <returns>string</returns>
      public static string GetValidationMessage(string newValidationMessage, string validationMessage)
      {
         if (!string.IsNullOrEmpty(newValidationMessage))
         {
            // The first non-empty message is stored without a separator. For example, "A" then "B"
            // gives "A|B", and an empty new message leaves the existing one unchanged.
            if (string.IsNullOrEmpty(validationMessage))
            {
               validationMessage = newValidationMessage;
            }
            else
            {
               validationMessage = validationMessage + "|" + newValidationMessage;
            }
         }

         return validationMessage;
      }
   }
}
