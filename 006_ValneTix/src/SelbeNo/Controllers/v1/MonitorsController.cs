using System;
using System.Net;
using System.Web.Http;
using log4net;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;
using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	/// <summary>
	/// Controller for getting the display configuration of one or more monitors
	/// </summary>
	[RoutePrefix("api/v1/monitors")]
	public class MonitorsController : FTBaseController
	{
		/// <summary>
		/// Get display configuration for a monitor
		/// </summary>
		/// <param name="id">Monitor ID</param>
		/// <returns></returns>
		[HttpGet]
		[Route("{id}/config")]
		public MonitorConfigDTO GetConfig(string id)
		{
			try
			{
				using (IUnitOfWork uow = CreateUnitOfWork())
				{
					// The code is upper-cased before the lookup, so "ab1" and "AB1" reach the same
					// record.
					RemoteMonitorConfig monitor = GetRepository<IRemoteMonitorConfigRepository>().GetByCode(uow, id.ToUpper());
					// A missing monitor is raised as FTDatabaseException so it takes the same
					// logged 404 path as a failed repository lookup.
					if (monitor == null)
						throw new FTDatabaseException();
					return new MonitorConfigDTO(monitor);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error($"GetConfig: Invalid monitor config code {id}");
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception ex)
			{
				s_log.Error("GetConfig Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		private static ILog s_log = LogManager.GetLogger(typeof(MonitorsController));
	}
}
