<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Events</title></head>
<body>
  <h1>Events</h1>
  <ul>
  <% foreach (dynamic e in ViewBag.Events) { %>
    <li><%: (object)e.AltName %> <%: (object)e.GenderMix %> <%: (object)e.AgeLimit %> <%: (object)e.Weapon %> (registration closes <%: (object)e.RegCloseTime %>)</li>
  <% } %>
  </ul>
</body>
</html>
