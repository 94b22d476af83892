using System;
using System.Linq;
using System.Net;
using System.Web.Http;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service;
using ValneTix.Service.DTO;
using log4net;

namespace SelbeNo.Controllers.v1
{
	[RoutePrefix("api/v1/competitor")]
	public class CompetitorController : FTBaseController
	{
		private static ILog s_log = LogManager.GetLogger(typeof(CompetitorController));

		#region Public Methods

		/// <summary>
		/// Post a note to a competitor
		/// </summary>
		/// <param name="guid">The guid of the competitor to post the note to</param>
		/// <param name="note">The note to post</param>
		/// <param name="applyAllFromCountry">Should it be applied to all from same country</param>
		/// <returns>True if it was posted</returns>
		[HttpPost]
		[Route("{guid}/note")]
		public bool PostNote(string guid, RefUseNote note, bool applyAllFromCountry = false)
		{
			// The note type is matched to the enum ignoring case; an unknown type is a bad request
			// before any database work.
			ValidatePost();

			if (note == null)
				throw new HttpResponseException(HttpStatusCode.BadRequest);

			if (!Enum.TryParse(note.Type, true, out NoteType type))
				throw new HttpResponseException(HttpStatusCode.BadRequest);

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var repo = GetRepository<ICompetitorRepository>();
					var comp = repo.GetByGuid(uow, guid);
					if (comp == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);

					var ev = comp.ParentBaseEvent;
					// The note goes to the first event fencer only, so for a team competitor it
					// lands on one member; team members are targeted through the team-member
					// route.
					ev.AddAthleteNote(comp.EventFencers.First().Fencer, note.Note, type);

					// Make a list of competitors to save
					var comps = new[] {comp}.ToList();

					// Apply to all from the same country
					if (applyAllFromCountry && !ev.IsTeam && comp.Country != null)
						foreach (var tcomp in ev.CheckedInCompetitors)
							if (tcomp != comp && tcomp.Country == comp.Country)
							{
								ev.AddAthleteNote(tcomp.EventFencers.First().Fencer, note.Note, type);
								comps.Add(tcomp);
							}

					// Save it to the DB
					uow.BeginTransaction();
					foreach (var saveComp in comps)
						repo.Persist(uow, saveComp);
					uow.EndTransaction();
					return true;
				}
			}
			catch (FTDatabaseException fdbe)
			{
				s_log.Error("PostNote: Unable to get competitor", fdbe);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostNote Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Post a note to a team member
		/// </summary>
		/// <param name="teamguid">The guid of the team to post the note to</param>
		/// <param name="fenguid">The guid of the fencer in the team to post the note to</param>
		/// <param name="note">The note to post</param>
		/// <returns>True if it was posted</returns>
		[HttpPost]
		[Route("{teamguid}/note/{fenguid}")]
		public bool PostTeamMemberNote(string teamguid, string fenguid, RefUseNote note)
		{
			ValidatePost();

			if (note == null)
				throw new HttpResponseException(HttpStatusCode.BadRequest);

			if (!Enum.TryParse(note.Type, true, out NoteType type))
				throw new HttpResponseException(HttpStatusCode.BadRequest);

			// The fencer guid is parsed before the lookup so a malformed value is a bad request
			// rather than a not found.
			if (!Guid.TryParse(fenguid, out Guid efGuid))
				throw new HttpResponseException(HttpStatusCode.BadRequest);

			try
			{
				using (var uow = CreateUnitOfWork())
				{
					var repo = GetRepository<ICompetitorRepository>();
					var tcomp = repo.GetByGuid(uow, teamguid);
					if (tcomp == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);

					// Find the right fencer
					var efencer = tcomp.EventFencers.FirstOrDefault(ef => ef.Guid == efGuid);
					if (efencer == null)
						throw new HttpResponseException(HttpStatusCode.NotFound);

					// Good to go, add the note
					tcomp.ParentBaseEvent.AddAthleteNote(efencer.Fencer, note.Note, type);

					// Save it to the DB
					uow.BeginTransaction();
					repo.Persist(uow, tcomp);
					uow.EndTransaction();
					return true;
				}
			}
			catch (FTDatabaseException fdbe)
			{
				s_log.Error("PostTeamMemberNote: Unable to get competitor", fdbe);
				throw new HttpResponseException(HttpStatusCode.NotFound);
			}
			catch (HttpResponseException)
			{
				throw;
			}
			catch (Exception ex)
			{
				s_log.Error("PostTeamMemberNote Exception", ex);
				throw new HttpResponseException(HttpStatusCode.InternalServerError);
			}
		}
		#endregion Public Methods
	}
}
