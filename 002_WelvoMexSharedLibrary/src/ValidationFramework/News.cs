using System;
using WelvoMex.SharedLibrary;
using WelvoMex.SharedLibrary.Enumerations;

namespace WelvoMex.SharedLibrary.ValidationFramework
{
   /// <summary>
   /// Methods to be used for news entities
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
      /// Validates an instance of News.NewsId
      /// </summary>
      /// <param name="newsId">newsId</param>
      /// <returns>string</returns>
      public static string NewsIdValidate(long newsId)
      {
         string validationMessage = string.Empty;

         // Zero and negative ids are both rejected, so only ids of 1 and above pass.
         if (newsId <= 0)
         {
            // Each validator returns an empty string on success and a resource message on failure,
            // so callers can combine the results with Utility.GetValidationMessage.
            validationMessage = SharedResources.News_NewsIdRequired;
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsTitle 
      /// </summary>
      /// <param name="newsTitle">newsTitle</param>
      /// <returns>string</returns>
      public static string NewsTitleValidate(string newsTitle)
      {
         string validationMessage = string.Empty;

         if (string.IsNullOrEmpty(newsTitle))
         {
            validationMessage = SharedResources.News_NewsTitleRequired;
         }
         else if (newsTitle.Length > 50)
         {
            validationMessage = SharedResources.News_NewsTitleLength;
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsText
      /// </summary>
      /// <param name="newsText">newsText</param>
      /// <returns>string</returns>
      public static string NewsTextValidate(string newsText)
      {
         string validationMessage = string.Empty;

         if (string.IsNullOrEmpty(newsText))
         {
            validationMessage = SharedResources.News_NewsTextRequired;
         }
         else if (newsText.Length > 800)
         {
            validationMessage = SharedResources.News_NewsTextLength;
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsRSSText
      /// </summary>
      /// <param name="newsRSSText">newsRSSText</param>
      /// <returns>string</returns>
      public static string NewsRSSTextValidate(string newsRSSText)
      {
         string validationMessage = string.Empty;

         if (string.IsNullOrEmpty(newsRSSText))
         {
            validationMessage = SharedResources.News_NewsRSSTextRequired;
         }
         else if (newsRSSText.Length > 800)
         {
            validationMessage = SharedResources.News_NewsRSSTextLength;
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsDate
      /// </summary>
      /// <param name="newsDate">newsDate</param>
      /// <returns>string</returns>
      public static string NewsDateValidate(DateTime? newsDate)
      {
         string validationMessage = string.Empty;

         if (newsDate == null)
         {
            validationMessage = SharedResources.News_NewsDateRequired;
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsLink
      /// </summary>
      /// <param name="newsLink">newsLink</param>
      /// <returns>string</returns>
      public static string NewsLinkValidate(string newsLink)
      {
         string validationMessage = string.Empty;

         // The link is optional: null or empty passes, and only a length over 200 is reported.
         if (!string.IsNullOrEmpty(newsLink))
         {
            if (newsLink.Length > 200)
            {
               validationMessage = SharedResources.News_NewsLinkLength;
            }
         }

         return validationMessage;
      }

      /// <summary>
      /// Validates an instance of News.NewsCategory
      /// </summary>
      /// <param name="newsCategory">newsCategory</param>
      /// <returns>string</returns>
      public static string NewsCategoryValidate(NewsCategory newsCategory)
      {
         string validationMessage = string.Empty;

         // None is the placeholder value 0, so an unset category counts as missing.
         if (newsCategory == NewsCategory.None)
         {
            validationMessage = SharedResources.News_NewsCategoryRequired;
         }

         return validationMessage;
      }
   }
}
