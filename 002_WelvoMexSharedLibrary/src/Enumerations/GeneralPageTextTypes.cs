namespace WelvoMex.SharedLibrary.Enumerations
{
   /// <summary>
   /// Types of text with respect to formatting values for the Page_PageText entity. 
   /// The variables should match the settings within the Page_PageTextType stored procedure.
   /// </summary>
   public enum GeneralPageTextTypes
   {
      /// <summary>
      /// All websites pages should make use of PageTextTable named 'div_text'.
      /// </summary>
      PageText = 0,

      /// <summary>
      /// The large label text.
      /// </summary>
      LabelLarge = 1,

      /// <summary>
      /// The page title text to be shown in a label.
      /// </summary>
      PageTitle = 2,

      /// <summary>
      /// The color of the label for text.
      /// </summary>
      LabelForText = 3,

      /// <summary>
      /// The color of the detail text.
      /// </summary>
      DetailText = 4
   }
}
