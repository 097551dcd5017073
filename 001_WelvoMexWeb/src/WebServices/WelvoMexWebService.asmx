<%@ WebService Language="C#" Class="WelvoMex.Web.WebServices.WelvoMexWebService" %>
