<%@ Application Inherits="FTWeb.WebApiApplication" Language="C#" %>
