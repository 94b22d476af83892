<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>FTWeb log</title></head>
<body>
  <h1>FTWeb log</h1>
  <pre><% foreach (string line in ViewBag.LogLines) { %><%: line %>
<% } %></pre>
</body>
</html>
