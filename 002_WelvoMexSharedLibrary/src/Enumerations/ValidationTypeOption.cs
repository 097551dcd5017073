namespace WelvoMex.SharedLibrary.Enumerations
{
   /// <summary>
   /// When validation is called the type will determine if the box is shown or not and what colors should
   /// be shown.
   /// </summary>
   public enum ValidationTypeOption
   {
      /// <summary>
      /// Standard validation box design option.
      /// </summary>
      Standard = 0,
      
      /// <summary>
      /// Error validation box design option.
      /// </summary>
      Error = 1,
      
      /// <summary>
      /// Success validation box design option.
      /// </summary>
      Success = 2
   }
}
