using System.Web.Http;
using log4net;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	/// <summary>
	/// Display server status
	/// </summary>
	[RoutePrefix("api/v1/serverstatus")]
	public class ServerStatusController : FTBaseController
	{
		/// <summary>
		/// Get basic server status
		/// </summary>
		[HttpGet]
		[Route]
		public string GetServerStatus()
		{
			// Constant reply. Getting it only shows that the web API answers; no database is
			// touched.
			return "OK";
		}

		/// <summary>
		/// Get current API version
		/// </summary>
		[HttpGet]
		[Route("apiversion")]
		public string GetApiVersion()
		{
			// The value is ServiceInit.CurrentApiVersion as formatted by its ToString.
			return ServiceInit.CurrentApiVersion.ToString();
		}
	}
}
