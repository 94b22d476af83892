/*
 * Serves a single monitor feed as a FeedDTO at GET api/v1/feeds/{id}, loading it inside a unit of
 * work. A missing feed is turned into an FTDatabaseException and answered with 404, and any other
 * exception with 500, both logged.
 */
using System;
using System.Net;
using System.Web.Http;

using log4net;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

using ValneTix.Service;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
	/// <summary>
	/// Controller for the monitor feeds the display programs show
	/// </summary>
	[RoutePrefix("api/v1/feeds")]
	public class FeedsController : FTBaseController
	{
		private static readonly ILog s_log = LogManager.GetLogger(typeof(FeedsController));

		[HttpGet, Route("{id}")]
		public FeedDTO GetFeed(long id)
		{
			try
			{
				using (var uow = CreateUnitOfWork())
				{
					Feed f = GetRepository<IFeedRepository>().GetByID(uow, id);
					if (f == null)
					{
						throw new FTDatabaseException();
					}

					// The DTO is built before the unit of work is disposed, while the feed's data
					// can still be read.
					return new FeedDTO(f);
				}
			}
			catch (FTDatabaseException)
			{
				s_log.Error("GetFeed: Invalid feed ID " + id);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (Exception e)
			{
				s_log.Error("GetFeed Exception", e);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}
	}
}
