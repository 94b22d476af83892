<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>FTWeb</title></head>
<body>
  <h1>ValneTix Web Services</h1>
  <table>
    <tr><td>Web services version</td><td><%: (object)ViewBag.CurrentWSVersion %></td></tr>
    <tr><td>API version</td><td><%: (object)ViewBag.CurrentAPIVersion %></td></tr>
    <tr><td>Required database version</td><td><%: (object)ViewBag.CurrentDBVersion %></td></tr>
    <tr><td>Installed database version</td><td><%: (object)ViewBag.InstalledDBVersion %></td></tr>
    <tr><td>Status</td><td><%: ViewBag.IsOnline ? "Online" : "Offline" %></td></tr>
  </table>
  <p><%: (object)ViewBag.ErrorMsg %></p>
  <p><a href="<%: Url.Content("~/ViewLog") %>">View log</a></p>
</body>
</html>
