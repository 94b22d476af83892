/*
 * Serves team matches over a Web API: a GET returns one match as a TeamMatchDTO and a POST writes
 * encounter scores back into a stored match. GET finds the match either through an elimination
 * bout in a tournament or by trying several team-match repositories in turn. POST picks a single
 * repository from the DTO's TeamType string. Each request opens its own unit of work, and
 * FTDatabaseException is reported as 404 while any other exception is logged and reported as 500.
 * UpdateTeamMatch holds the checks and score copying that every POST branch shares, and the caller
 * persists the match only when it returns true.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Data.SqlClient;

using log4net;

using ValneTix;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Service.DTO;

namespace SelbeNo.Controllers.v1
{
  /// <summary>
  /// Both actions answer under api/v1/teammatches, with the match ID as the last path segment.
  /// </summary>
  [RoutePrefix( "api/v1/teammatches" )]
  public class TeamMatchesController : ValneTix.Service.FTBaseController
  {
    private static ILog s_log = LogManager.GetLogger( typeof( TeamMatchesController ) );

    /// <summary>
    /// Returns the team match with the given ID, but when tournID is nonzero, id is read as a
    /// bout's quick ID within that tournament instead; for example, GET
    /// api/v1/teammatches/7?tournID=42 looks up quick ID 7 in tournament 42.
    /// </summary>
    [HttpGet]
    [Route( "{id}" )]
    public TeamMatchDTO GetTeamMatch( long id, long tournID = 0 )
    {
      try
        {
          using( IUnitOfWork unit = CreateUnitOfWork() )
          {
            ITeamMatch match;
            if( tournID != 0 )
              {
                // The quick ID is narrowed to int for this lookup, while the plain repository
                // lookups below take the full long.
                EliminationBout elimBout = GetRepository<IElimBoutRepository>().GetByQuickID( unit, tournID, (int)id );

                // A missing bout, or a bout without a team match, raises FTDatabaseException so
                // that the outer handler answers 404 as it does for any unknown ID.
                if( elimBout == null || !elimBout.HasTeamMatch )
                  {
                    throw new FTDatabaseException();
                  }

                match = elimBout.ITeamMatch;
              }
            else
              {
                // Each kind of team match sits in its own repository, so the ID is tried against
                // them one after another. An FTDatabaseException or a null result moves on to the
                // next repository, and the first match found is used.
                try
                  {
                    match = GetRepository<ITeamMatchRepository>().GetByID( unit, id );
                  }
                catch( FTDatabaseException )
                  {
                    match = null;
                  }

                if( match == null )
                  {
                    try
                      {
                        match = GetRepository<IMGTeamMatchRepository>().GetByID( unit, id );
                      }
                    catch( FTDatabaseException )
                      {
                        match = null;
                      }
                  }

                if( match == null )
                  {
                    try
                      {
                        match = GetRepository<IDBTeamMatchRepository>().GetByID( unit, id );
                      }
                    catch( FTDatabaseException )
                      {
                        match = null;
                      }
                  }

                if( match == null )
                  {
                    try
                      {
                        match = GetRepository<ISWTeamMatchRepository>().GetByID( unit, id );
                      }
                    catch( FTDatabaseException )
                      {
                        match = null;
                      }
                  }

                if( match == null )
                  {
                    try
                      {
                        match = GetRepository<IParaMixedTeamMatchRepository>().GetByID( unit, id );
                      }
                    catch( FTDatabaseException )
                      {
                        match = null;
                      }
                  }

                if( match == null )
                  {
                    try
                      {
                        match = GetRepository<IParaRelayTeamMatchRepository>().GetByID( unit, id );
                      }
                    catch( FTDatabaseException )
                      {
                        match = null;
                      }
                  }

                // This last lookup has no guard of its own, so an FTDatabaseException for an ID
                // unknown everywhere reaches the outer catch and becomes 404.
                if( match == null )
                  match = GetRepository<IVetTeamMatchRepository>().GetByID( unit, id );
              }

            return new TeamMatchDTO( match );
          }
        }
      catch( FTDatabaseException )
        {
          // this is a normal error for an invalid ID passed in - just do some
          // logging and return an appropriate error code
          s_log.ErrorFormat( "GetTeamMatch: Invalid match ID " + id.ToString() );
          throw new HttpResponseException( HttpStatusCode.NotFound );
        }
      catch( System.Exception ex )
        {
          // this could be a system error or something strange, so do some 
          // actual logging and return an appropriate error code

          s_log.Error( "GetTeamMatch Exception", ex );
          throw new HttpResponseException( HttpStatusCode.InternalServerError );
        }
    }

    /// <summary>
    /// Applies the scores in dto to the stored match with this ID. It returns true only when the
    /// update passed UpdateTeamMatch and was persisted; false means it was refused and nothing was
    /// saved.
    /// </summary>
    [HttpPost]
    [Route( "{id}" )]
    public bool PostTeamMatch( long id, TeamMatchDTO dto )
    {
      try
        {
          using( IUnitOfWork unit = base.CreateUnitOfWork() )
          {
            // TeamType selects both the repository and the concrete match class, and "Relay" maps
            // to the plain TeamMatch repository. Each branch repeats the same steps: load,
            // validate and copy, then persist.
            if( dto.TeamType == "Relay" )
              {
                // POST a "regular" team match
                ITeamMatchRepository teamRepo = GetRepository<ITeamMatchRepository>();
                // An unknown ID raises FTDatabaseException here, and the outer catch turns it into
                // 404.
                TeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    // The transaction wraps only the persist, because UpdateTeamMatch has already
                    // written the scores into the loaded object and they are stored only when
                    // every check passed.
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else if( dto.TeamType == "MixedGender" )
              {
                IMGTeamMatchRepository teamRepo = GetRepository<IMGTeamMatchRepository>();
                MixedGenderTeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else if( dto.TeamType == "SixWeapon" )
              {
                ISWTeamMatchRepository teamRepo = GetRepository<ISWTeamMatchRepository>();
                SixWeaponTeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else if( dto.TeamType == "VetWorlds" )
              {
                IVetTeamMatchRepository teamRepo = GetRepository<IVetTeamMatchRepository>();
                VetTeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else if( dto.TeamType == "ParaRelay" )
              {
                IParaRelayTeamMatchRepository teamRepo = GetRepository<IParaRelayTeamMatchRepository>();
                ParaRelayTeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else if( dto.TeamType == "ParaMixed" )
              {
                IParaMixedTeamMatchRepository teamRepo = GetRepository<IParaMixedTeamMatchRepository>();
                ParaMixedTeamMatch match = teamRepo.GetByID( unit, id );

                bool result = UpdateTeamMatch( dto, match );

                if( result )
                  {
                    unit.BeginTransaction();
                    teamRepo.Persist( unit, match );
                    unit.EndTransaction();
                  }

                return result;
              }
            else
              throw new HttpResponseException( HttpStatusCode.NotFound );
          }
        }
      catch( FTDatabaseException )
        {
          // this is a normal error for an invalid ID passed in - just do some
          // logging and return an appropriate error code
          s_log.ErrorFormat( "PostTeamMatch: Invalid match ID " + id.ToString() );
          throw new HttpResponseException( HttpStatusCode.NotFound );
        }
      catch( System.Exception ex )
        {
          // this could be a system error or something strange, so do some 
          // actual logging and return an appropriate error code

          s_log.Error( "PostTeamMatch Exception", ex );
          throw new HttpResponseException( HttpStatusCode.InternalServerError );
        }
    }

    /// <summary>
    /// Checks that the match can take the update, then copies each encounter's scores into it,
    /// pairing the DTO's teams with the match's teams in either order. When a check fails it
    /// returns false before any score is touched.
    /// </summary>
    private bool UpdateTeamMatch( TeamMatchDTO dto, ITeamMatch match )
    {
      // ignore updates to completed team matches
      if( match.ParentBout.ParentRound.Finished )
        return false;

      // verify that both competitors were specified correctly in the DTO
      // happens when somebody deletes a fencer or team that was already starting
      // a match
      if( ( dto.TeamRightID == 0 || dto.TeamLeftID == 0 ) )
        {
          // A zero in either team ID counts as a missing competitor, and the update is refused.
          s_log.ErrorFormat( @"UpdateTeamMatch: TeamMatch (ID #{0}) is missing a competitor", dto.TeamMatchID );
          return false;
        }

      // verify that both competitors are in the match
      if( dto.TeamRightID != match.TeamRight.ID &&
          dto.TeamRightID != match.TeamLeft.ID )
        {
          s_log.ErrorFormat( @"UpdateTeamMatch: Right team (ID#{0}) is not in this match (ID#{1})",
                            dto.TeamRightID, dto.TeamMatchID );
          return false;
        }

      // Each DTO team only has to equal one of the two match teams, so the DTO may give the sides
      // swapped; the loop below sorts out which way round they are.
      if( dto.TeamLeftID != match.TeamLeft.ID &&
          dto.TeamLeftID != match.TeamRight.ID )
        {
          s_log.ErrorFormat( @"UpdateTeamMatch: Left team (ID#{0}) is not in this match (ID#{1})",
                            dto.TeamLeftID, dto.TeamMatchID );
          return false;
        }

      // all the DTO encounter scores should align with the encounters in the match
      for( int i = 0 ; i < match.NumEncounters ; i++ )
        {
          // Indexing runs up to the match's NumEncounters, so a shorter Encounters list in the DTO
          // throws an index exception, which the POST handler reports as 500.
          TeamEncounterDTO teDTO = dto.Encounters[i];
          ITeamEncounter te = match.GetEncounter( i );

          // When the DTO's right team is the match's right team, the scores are copied as they
          // are; otherwise the DTO is oriented the other way and each pair of scores is swapped.
          if( dto.TeamRightID == match.TeamRight.ID )
            {
              te.ScoreRight = teDTO.ScoreRight;
              te.ScoreLeft = teDTO.ScoreLeft;
            }
          else
            {
              // Example: the match has team 5 on the right and team 9 on the left, and the DTO
              // sends right 9 and left 5. Each encounter's ScoreRight then receives the DTO's
              // ScoreLeft, which is team 5's score.
              te.ScoreRight = teDTO.ScoreLeft;
              te.ScoreLeft = teDTO.ScoreRight;
            }
        }

      // Returning true tells the caller to persist the scores that were just written.
      return true;
    }
  }
}
