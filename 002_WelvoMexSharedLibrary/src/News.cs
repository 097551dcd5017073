using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;

namespace WelvoMex.SharedLibrary
{
   /// <summary>
   /// News methods
   /// </summary>
   public sealed class News
   {
      /// <summary>
      /// Don't allow an instance of this class
      /// </summary>
      private News()
      {

      }

      /// <summary>
      /// This method will return the associated news category as a string.
      /// </summary>
      /// <param name="newsCategory">newsCategory</param>
      /// <returns>string</returns>
      static public string GetNewsCategory(NewsCategory newsCategory)
      {
         // Any value that matches none of the checks below, such as a number cast to NewsCategory
         // outside 0 to 4, falls through and returns an empty string.
         string newsCategoryValue = string.Empty;
      
         if (newsCategory == NewsCategory.None)
         {
            // The checks are independent ifs, not else-ifs, so each value matches at most one
            // because the enum members are distinct.
            newsCategoryValue = SharedResources.NewsCategory0;
         }
      
         //Corporate News
         if (newsCategory == NewsCategory.CorporateNews)
         {
            newsCategoryValue = SharedResources.NewsCategory1;
         }
      
         //Event
         if (newsCategory == NewsCategory.Event)
         {
            newsCategoryValue = SharedResources.NewsCategory2;
         }
      
         //Network News
         if (newsCategory == NewsCategory.NetworkNews)
         {
            newsCategoryValue = SharedResources.NewsCategory3;
         }
      
         //Network Outage
         if (newsCategory == NewsCategory.NetworkOutage)
         {
            newsCategoryValue = SharedResources.NewsCategory4;
         }
      
         return newsCategoryValue;
      }
   }
}
