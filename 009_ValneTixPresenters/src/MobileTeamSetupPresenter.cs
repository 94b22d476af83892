/*
 * Manages team orders set up by phone for a list of team matches. It sends order requests for
 * teams that still lack fencers, then pulls the returned orders back and applies them to the
 * matches. Both request and retrieval work on the match list given to the constructor, which is
 * also what every lookup searches and every save persists. Requesting first refreshes the relevant
 * matches from the database, so the all-fencers-set check sees current data. It then saves the
 * order-requested flags and only after that calls the remote service. Refresh errors are logged or
 * reported to the view rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.RemoteServices;
using log4net;

namespace ValneTix.Presenters
{
    public class MobileTeamSetupPresenter : UowPresenter
    {
        #region Fields

        private static readonly ILog s_log = LogManager.GetLogger(typeof(MobileTeamSetupPresenter));

        private IMobileTeamSetupView m_view;
        private List<TeamMatch> m_matches;
        private TeamOrderService m_remoteService;
        private ICompetitorNameBuilder m_nameBuilder;

        #endregion

        #region Constructor

        public MobileTeamSetupPresenter(IMobileTeamSetupView view, IUnitOfWork existingUOW,
                                        List<TeamMatch> matches, ICompetitorNameBuilder nameBuilder)
            : base(existingUOW)
        {
            m_view = view;
            m_matches = matches;
            m_remoteService = new TeamOrderService();
            m_nameBuilder = nameBuilder;
        }

        #endregion

        #region Properties

        public List<TeamMatch> Matches
        {
            get { return m_matches; }
        }

        #endregion

        #region Public Methods
        public void RefreshAllMatches()
        {
            foreach (TeamMatch match in m_matches)
                RefreshMatch(match);
        }

        public void RequestTeamOrders(List<Team> teams)
        {
            // Teams not flagged for mobile setup are dropped first, so none of them are refreshed,
            // checked or sent.
            teams = teams.Where(t => t.UseMobileSetup).ToList();
            
            // First make sure all of the matches are up-to-date.
            List<TeamMatch> matchOrder = new List<TeamMatch>();
            // Every team must appear in some match in m_matches, or First throws
            // InvalidOperationException. The Contains check keeps one refresh per match, so for
            // teams A and B meeting in match M, M is refreshed once.
            foreach (Team team in teams)
            {
                TeamMatch tm = m_matches.First(m => m.TeamLeft == team || m.TeamRight == team);
                if (!matchOrder.Contains(tm))
                    matchOrder.Add(tm);
            }
            foreach (TeamMatch match in matchOrder)
                RefreshMatch(match);

            // Now determine which teams are not yet setup.
            List<Team> teamOrder = new List<Team>();
            // Teams whose match already reports all their fencers set are left out, so a team that
            // is already ordered is not asked again.
            foreach (Team team in teams)
                if (!m_matches.First(m => m.TeamLeft == team || m.TeamRight == team).AllFencersSet(team))
                    teamOrder.Add(team);

            // Generate the list of team orders to request.
            List<TeamOrderRequestDTO> dtos = new List<TeamOrderRequestDTO>();
            foreach (Team team in teamOrder)
            {
                // GUIDs are sent as 32 uppercase hex digits without hyphens (format "N").
                TeamOrderRequestDTO dto = new TeamOrderRequestDTO()
                {
                    MobileCode = team.MobileCode,
                    TeamGuid = team.Guid.ToString("N").ToUpper(),
                    TeamName = team.Name,
                    PhoneNum = team.SMSPhoneNum
                };
                dtos.Add(dto);

                // Fill in fencer information
                List<TeamOrderPositionDTO> positions = new List<TeamOrderPositionDTO>();
                foreach (EventFencer f in team.TeamMembers)
                {
                    TeamOrderPositionDTO po = new TeamOrderPositionDTO()
                    {
                        FencerGuid = f.Guid.ToString("N").ToUpper(),
                        FencerName = m_nameBuilder.BuildLong(f)
                    };
                    positions.Add(po);
                }
                dto.Fencers = positions.ToArray();

                // Find the match for this team.
                TeamMatch match = m_matches.First(m => m.TeamLeft == team || m.TeamRight == team);
                dto.TeamMatchID = match.ID;
                // Start time is sent in the sortable "s" format, or as null when the bout has no
                // start time.
                dto.StartTime = match.ParentBout.StartTime?.ToString("s");
                dto.StripNum = match.ParentBout.StripNum;
                // Is123 for the left team is the inverse of RightIs123, and for the right team it
                // equals RightIs123, so the two sides of one match always get opposite values.
                if (match.TeamLeft == team)
                {
                    dto.OpponentName = match.TeamRight.Name;
                    dto.OpponentGuid = match.TeamRight.Guid.ToString("N").ToUpper();
                    dto.Is123 = !match.RightIs123;
                }
                else
                {
                    dto.OpponentName = match.TeamLeft.Name;
                    dto.OpponentGuid = match.TeamLeft.Guid.ToString("N").ToUpper();
                    dto.Is123 = match.RightIs123;
                }

                // Mark the order sent.
                if (match.TeamLeft == team)
                    match.OrderRequestedLeft = true;
                else
                    match.OrderRequestedRight = true;
            }

            // The flags are saved before the remote call, so they stay set even if the request
            // that follows throws.
            SaveChanges();

            // Make the request.
            m_remoteService.RequestTeamOrders(dtos);
        }

        public void RetrieveTeamOrders()
        {
            List<TeamOrderResponseDTO> teamOrders = m_remoteService.GetTeamOrders();
            foreach (TeamOrderResponseDTO dto in teamOrders)
            {
                // Orders whose TeamMatchID matches no match in the list are skipped without any
                // message.
                TeamMatch match = m_matches.FirstOrDefault(m => m.ID == dto.TeamMatchID);
                if (match != null)
                {
                    // Guid.Parse throws FormatException on a malformed GUID, which ends the whole
                    // retrieval before anything is saved.
                    Guid teamGuid = Guid.Parse(dto.TeamGuid);
                    // Orders for a team that is in neither side of the match are skipped.
                    if (teamGuid != match.TeamLeft.Guid && teamGuid != match.TeamRight.Guid)
                        continue;

                    Dictionary<TeamPositions, EventFencer> fensAtPos
                        = new Dictionary<TeamPositions, EventFencer>();

                    foreach (TeamOrderPositionDTO fenPosDTO in dto.FencerPositions)
                    {
                        // Get the fencer
                        Guid fenGuid = Guid.Parse(fenPosDTO.FencerGuid);

                        // The position text must name a TeamPositions member as Enum.Parse
                        // expects; an unknown name throws ArgumentException.
                        TeamPositions pos = (TeamPositions)Enum.Parse(typeof(TeamPositions), fenPosDTO.Position);

                        // Find the team by GUID.
                        Team team;
                        if (teamGuid == match.TeamLeft.Guid)
                            team = match.TeamLeft;
                        else if (teamGuid == match.TeamRight.Guid)
                            team = match.TeamRight;
                        else
                            return;

                        // Get the fencer by GUID.
                        EventFencer eventFencer = team.TeamMembers.FirstOrDefault(m => m.Guid == fenGuid);

                        // A fencer GUID not found on the team yields null, which is stored as is;
                        // a position given twice in one order makes Add throw ArgumentException.
                        fensAtPos.Add(pos, eventFencer);
                    }

                    // Set the fencers on the team match.
                    match.SetFencers(fensAtPos, true);
                }
            }

            // Don't forget to save the changes...
            SaveChanges();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Refresh failures never propagate. A lost-connection database error is announced through
        /// the view and any other error is only logged, so callers go on with the match's current
        /// in-memory state.
        /// </summary>
        private void RefreshMatch(TeamMatch match)
        {
            ITeamMatchRepository matchRepo = GetRepository<ITeamMatchRepository>();
            try
            {
                matchRepo.Refresh(UnitOfWork, match);
            }
            catch (FTDatabaseException ex)
            {
                if (ex.ErrorCode == FTErrorCode.NHibernate_LostConnection)
                    m_view.AnnounceLostConnection();
                else
                    s_log.Error("Exception in RefreshMatch", ex);
            }
            catch (Exception ex)
            {
                s_log.Error("Exception in RefreshMatch", ex);
            }
        }

        /// <summary>
        /// Every match in the list is persisted inside one transaction, whether or not it changed.
        /// </summary>
        private void SaveChanges()
        {
            ITeamMatchRepository matchRepo = GetRepository<ITeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            foreach (TeamMatch t in m_matches)
                matchRepo.Persist(UnitOfWork, t);
            UnitOfWork.EndTransaction();
        }
        #endregion
    }
}
