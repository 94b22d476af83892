/*
 * Supplies shared plumbing for the API controllers. Units of work and repositories come from the
 * IoC container, and GetRound probes each round repository in turn. ValidatePost checks an X-Token
 * header against a tournament's registered referees before a post is handled. The PerfMon filter
 * on the class times actions of derived controllers: it stores a Stopwatch in the request
 * properties when an action starts and logs the elapsed milliseconds at debug level when it
 * finishes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;

namespace ValneTix.Service
{
    [PerfMon]
    public abstract class FTBaseController : ApiController
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof (FTBaseController));

        /// <summary>
        /// Each call creates a fresh unit of work; callers wrap it in using so it is disposed when
        /// their work ends.
        /// </summary>
        protected IUnitOfWork CreateUnitOfWork()
        {
            return IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();
        }
        protected T GetRepository<T>()
        {
            return IoC.Resolve<T>();
        }

        /// <summary>
        /// Tries the pool, elimination, registration and results repositories in that order and
        /// returns the first non-null hit, reporting its kind through rtype. An exception from any
        /// one repository is swallowed so the next is tried. If none finds roundID, both the result
        /// and rtype are null.
        /// </summary>
        protected Round GetRound(IUnitOfWork uow, long roundID, out RoundType? rtype)
        {
            Round round;
            var poolRepo = GetRepository<IPoolRoundRepository>();
            try
            {
                round = poolRepo.GetByID(uow, roundID);
                if (round != null)
                {
                    rtype = RoundType.Pool;
                    return round;
                }
            }
            catch
            { }

            var elimRepo = GetRepository<IElimRoundRepository>();
            try
            {
                round = elimRepo.GetByID(uow, roundID);
                if (round != null)
                {
                    rtype = RoundType.Elimination;
                    return round;
                }
            }
            catch
            { }

            var regRepo = GetRepository<IRegRoundRepository>();
            try
            {
                round = regRepo.GetByID(uow, roundID);
                if (round != null)
                {
                    rtype = RoundType.Registration;
                    return round;
                }
            }
            catch
            { }

            var resultsRepo = GetRepository<IResultsRoundRepository>();
            try
            {
                round = resultsRepo.GetByID(uow, roundID);
                if (round != null)
                {
                    rtype = RoundType.Results;
                    return round;
                }
            }
            catch
            { }

            rtype = null;
            return null;
        }

        protected void ValidatePost()
        {
            if (!Request.Headers.TryGetValues("X-Token", out var headerValues))
            {
                s_log.Error("Missing X-Token");
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            string value = headerValues.FirstOrDefault();
            if (string.IsNullOrEmpty(value))
            {
                s_log.Error("Missing X-Token");
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            // The token is Base64 of two GUID strings joined by '|', tournament first and referee
            // second. Empty pieces are dropped, so "a||b" still yields two parts, while "a|b|c"
            // gives three and is rejected.
            string[] parts = Encoding.Default.GetString(Convert.FromBase64String(value)).Split(new []{'|'}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length!=2)
            {
                s_log.Error("Invalid X-Token");
                throw new HttpResponseException(HttpStatusCode.BadRequest);
            }
            try
            {
                // A part that is not a valid GUID throws FormatException, which the general
                // handler below logs and returns as 500.
                var id = new Guid(parts[0]);
                var refGuid = new Guid(parts[1]);
                using (var uow = CreateUnitOfWork())
                {
                    // GetByGuid returns a sequence, so only the first matching tournament is used.
                    var tourney = GetRepository<ITournamentRepository>().GetByGuid(uow, id).FirstOrDefault();
                    if (tourney == null)
                    {
                        // An unknown tournament, an unknown referee and a database failure all
                        // give the same 404.
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                    // Guid must be one of the registered referees (scoreboard) or a computer program running on the webservice machine
                    // Only scoreboards should be able to post a green or red card, but we cannot validate that here because the Reason might be a penalty card
                    if (tourney.Referees.FirstOrDefault(r => r.Guid == refGuid) == null)
                    {
                        throw new HttpResponseException(HttpStatusCode.NotFound);
                    }
                }
            }
            catch (FTDatabaseException)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            catch (HttpResponseException)
            {
                throw;
            }
            catch (Exception e)
            {
                s_log.Error("ValidatePost Exception", e);
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }
    }

    public class PerfMonAttribute : ActionFilterAttribute
    {
        private static readonly ILog s_log = LogManager.GetLogger("PerfMon");
        const string kStopwatchKey = "StopwatchFilter.Value";

        /// <summary>
        /// The Stopwatch is kept in Request.Properties under kStopwatchKey so OnActionExecuted for
        /// the same request can read it back.
        /// </summary>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            base.OnActionExecuting(actionContext);
            actionContext.Request.Properties[kStopwatchKey] = Stopwatch.StartNew();
        }

        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            base.OnActionExecuted(actionExecutedContext);
            // The cast relies on OnActionExecuting having stored the Stopwatch for this request.
            Stopwatch stopwatch = (Stopwatch)actionExecutedContext.Request.Properties[kStopwatchKey];
            s_log.DebugFormat("Request: {0}: {1} ms", actionExecutedContext.Request.RequestUri, stopwatch.ElapsedMilliseconds);
        }
    }
}
