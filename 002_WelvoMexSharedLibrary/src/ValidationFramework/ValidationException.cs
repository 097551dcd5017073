using System;
using System.Runtime.Serialization;

namespace WelvoMex.SharedLibrary.ValidationFramework
{
   /// <summary>
   /// The ValidationException exception is thrown when a validation error is encountered.
   /// </summary>
   [Serializable]
   public class ValidationException : Exception
   {
      /// <summary>
      /// With message constructor.
      /// </summary>
      /// <param name="message">message</param>
      public ValidationException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Validation exception with a message and an inner most exception.
      /// </summary>
      /// <param name="message">message</param>
      /// <param name="innerException">innerException</param>
      public ValidationException(string message, Exception innerException)
         : base(message, innerException)
      {
      }

      /// <summary>
      /// Validation exception with just the serialized information.
      /// </summary>
      /// <param name="info">info</param>
      /// <param name="context">context</param>
      protected ValidationException(SerializationInfo info, StreamingContext context) :
         base(info,context)
      {
      }

      /// <summary>
      /// The default constructor for this class.
      /// </summary>
      public ValidationException()
      {
      }
   }
}
