using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;

namespace WelvoMex.SharedLibrary.Enumerations
{
   /// <summary>
   /// Image file types that are used throughout the application
   /// </summary>
   public sealed class ImageFileTypes
   {
      /// <summary>
      /// Gif image type.
      /// </summary>
      public const string Gif = "gif";

      /// <summary>
      /// Png image type.
      /// </summary>
      public const string Png = "png";

      /// <summary>
      /// Ico image type.
      /// </summary>
      public const string Ico = "ico";

      /// <summary>
      /// Jpg image type.
      /// </summary>
      public const string Jpg = "jpg";

      /// <summary>
      /// Don't allow an instance of this class by making the constructor private.
      /// </summary>
      private ImageFileTypes()
      {

      }
   }
}
