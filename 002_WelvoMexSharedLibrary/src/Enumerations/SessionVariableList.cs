namespace WelvoMex.SharedLibrary.Enumerations
{
   /// <summary>
   /// List of session variables that are used within the application
   /// </summary>
   public sealed class SessionVariableList
   {
      /// <summary>
      /// The current welvoMex style being used by the user's sessions. This
      /// style can be changed by the user by selecting a different value on the master
      /// page.
      /// </summary>
      public const string CurrentWelvoMexStyle = "CurrentWelvoMexStyle";

      /// <summary>
      /// Rather then keep track of if the site wide notice should be shown with additional
      /// session variables I used the BrowserProblems key as a string for how the message
      /// should be shown to the user (alert or adding to body).
      /// </summary>
      public const string BrowserProblems = "BrowserProblems";
      
      /// <summary>
      /// The filename for the image that is selected for editing on the
      /// convert image editing page.
      /// </summary>
      public const string ConvertImageFileName = "ConvertImageFileName";

      /// <summary>
      /// The page message that will be shown to the user after they click on
      /// a button. This way the user can simply refresh the page and the page
      /// message will be shown based on the last action executed.
      /// </summary>
      public const string PageMessage = "PageMessage";

      /// <summary>
      /// The Id of the table that will be reset after returning to a page
      /// obtained after leaving the table on another part of the website.
      /// </summary>
      public const string TableId1 = "TableId1";

      /// <summary>
      /// The page that will be returned to when leaving the current page and
      /// only the resetting of the table is required.
      /// </summary>
      public const string FromPage1 = "FromPage1";

      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private SessionVariableList()
      {

      }
   }
}
