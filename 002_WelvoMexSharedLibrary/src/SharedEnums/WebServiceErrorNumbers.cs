namespace WelvoMex.SharedLibrary.SharedEnums
{
   /// <summary>
   /// Error numbers that the web service sends in the ErrorNumber element of a SOAP fault's detail.
   /// </summary>
   public enum WebServiceErrorNumbers
   {
      /// <summary>
      /// The request failed a check: the service is off, the key is wrong or an input is invalid.
      /// </summary>
      GeneralValidationException = 1,

      /// <summary>
      /// Any other error while the request was handled.
      /// </summary>
      UnknownException = 2
   }
}
