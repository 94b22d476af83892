<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Tournaments</title></head>
<body>
  <h1>Tournaments</h1>
  <ul>
  <% foreach (dynamic t in ViewBag.Tournaments) { %>
    <li><a href="<%: Url.Content("~/Events/" + t.ID.ToString()) %>"><%: (object)t.Name %></a> (<%: (object)t.StartDate.ToShortDateString() %> - <%: (object)t.EndDate.ToShortDateString() %>)</li>
  <% } %>
  </ul>
</body>
</html>
