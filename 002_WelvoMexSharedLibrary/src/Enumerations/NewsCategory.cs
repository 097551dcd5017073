using WelvoMex.SharedLibrary;

namespace WelvoMex.SharedLibrary.Enumerations
{
   /// <summary>
   /// Types of news categories and their associated values. The
   /// NewsCategories variable must be set based on the News_NewsType
   /// table.
   /// </summary>
   public enum NewsCategory
   {
      /// <summary>
      /// The first item to be shown lists other news items as none.
      /// </summary>
      None = 0,
      
      /// <summary>
      /// General corporate news category.
      /// </summary>
      CorporateNews = 1,
      
      /// <summary>
      /// A specially annotated event category.
      /// </summary>
      Event = 2,
      
      /// <summary>
      /// Generic network and IT news updates.
      /// </summary>
      NetworkNews = 3,
      
      /// <summary>
      /// Serious network down announcement category type
      /// </summary>
      NetworkOutage = 4
   }
}
